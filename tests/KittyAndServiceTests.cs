/*
 * Checks kitty spawning, rescue and despawn inside a zone, the idling kitties' end-of-zone
 * animation, banner ads in the free build, and analytics sessions and events. Most tests first
 * reach the idle main room and run into a zone, then assert on singletons, pooled objects, printed
 * host output or FlurryAndroid's recorded events.
 */
using System.Collections.Generic;
using System.Linq;
using PathologicalGames;
using UnityEngine;
using Xunit;

// Kitties in a zone and around the firehouse, ads in the free version, analytics.
public class KittyAndServiceTests : GameTest
{
    [Fact]
    public void KittyTypesStayBalancedGoldenComesWhenDueAndKittiesDespawn()
    {
        StartAtIdle();
        RunToZone();
        // Kitties are spawned 100 units to the left so the player never touches them and none are
        // collected during the test.
        Vector3 away = new Vector3(-100f, 0f, 0f);
        List<GameObject> kitties = Enumerable.Range(0, 40).Select(i => KittyManager.Singleton.SpawnRandomKittyPickup(away, Quaternion.identity)).ToList();
        int[] counts = Game.KittyTypes.Select(t => kitties.Count(k => k.GetComponent<KittyPickup>().kittyType == t)).ToArray();
        // Across 40 random spawns, no kitty type may appear more than 4 times more often than the
        // rarest type; the counts are printed if this fails.
        Assert.True(counts.Max() - counts.Min() <= 4, string.Join(",", counts));
        Assert.True(kitties.All(k => k.GetComponent<KittyPickup>().enabled));

        // Once this interval has passed, exactly one golden kitty is due: the next spawn must be
        // golden and the one after it must not be.
        game.Wait(GameStateManager.TimeBetweenGoldenKitties);
        Assert.Equal(Game.GoldenKittyType, KittyManager.Singleton.SpawnRandomKittyPickup(away, Quaternion.identity).GetComponent<KittyPickup>().kittyType);
        Assert.NotEqual(Game.GoldenKittyType, KittyManager.Singleton.SpawnRandomKittyPickup(away, Quaternion.identity).GetComponent<KittyPickup>().kittyType);

        KittyManager.Singleton.DespawnKitty(kitties[0]);
        Assert.False(kitties[0].activeSelf);
        SpawnPool pool;
        PoolManager.Pools.TryGetValue(KittyManager.Singleton.kittiesPool, out pool);
        // After a despawn the object is inactive, and spawning the same prefab again from its pool
        // must return that same transform, so despawned kitties are reused rather than recreated.
        Assert.Same(kitties[0].transform, pool.Spawn(pool.prefabs[kitties[0].name], away, Quaternion.identity));
    }

    [Fact]
    public void TouchingAKittyRescuesItOnce()
    {
        StartAtIdle();
        RunToZone();
        game.Kitties(1);
        game.Wait(0.2f);
        Assert.Equal(1, ScoreManager.Singleton.LastLeaderboardScore);
        Assert.Equal(1, MissionManager.Singleton.GetProgressTowardGoal(MissionManager.GoalType.CollectKitties));

        Vector3 kittySpot = game.Player.transform.position;
        // Moving the player away for one frame and then back onto the same spot tests that a
        // second touch rescues nothing: the score stays 1 and only one "Kitty Saved" event is
        // recorded.
        game.Player.transform.position = new Vector3(-50f, 0f, 0f);
        game.Step();
        game.Player.transform.position = kittySpot;
        game.Wait(0.2f);
        Assert.Equal(1, ScoreManager.Singleton.LastLeaderboardScore);
        Assert.Single(FlurryAndroid.Events, e => e.name == "Kitty Saved");
    }

    [Fact]
    public void IdlingKittiesCelebrateAtTheEndOfAZone()
    {
        StartAtIdle();
        RunToZone();
        game.Arrive();
        WaitFor(() => Text("End Of Level Title Label") == "HAZARD 1 COMPLETED");

        GameObject group = game.Firehouse.mainRoomIldingKittiesGroup;
        Assert.All(group.GetComponentsInChildren<Animation>(), a => Assert.True(a.IsPlaying("Celebration")));
    }

    [Fact]
    public void FreeVersionShowsABannerRefreshedUntilPaused()
    {
        Start(true, null);
        game.Wait(15.5f);
        Assert.True(Printed("[ads] banner BANNER at TOP_CENTER"));
        game.Wait(15.5f);
        Assert.True(Printed("[ads] banner refreshed"));

        game.SetPaused(true);
        // Splitting on the tag gives one more piece than there are ad lines, so this count only
        // needs to stay the same while paused.
        int shown = output.ToString().Split("[ads]").Length;
        game.Wait(20f);
        Assert.Equal(shown, output.ToString().Split("[ads]").Length);
        game.SetPaused(false);
        game.Wait(16f);
        // Greater than shown + 1 means at least two new ad lines appeared during the 16 s after
        // resuming.
        Assert.True(output.ToString().Split("[ads]").Length > shown + 1);
    }

    [Fact]
    public void PremiumVersionShowsNoAds()
    {
        game.Wait(31f);
        Assert.False(Printed("[ads]"));
    }

    [Fact]
    public void AnalyticsSessionFollowsTheAppAndEventsAreLogged()
    {
        Assert.True(FlurryAndroid.SessionActive);
        // Pausing ends the analytics session and resuming starts it again.
        game.SetPaused(true);
        Assert.False(FlurryAndroid.SessionActive);
        game.SetPaused(false);
        Assert.True(FlurryAndroid.SessionActive);

        StartAtIdle();
        GoUpstairs();
        Assert.Equal("Main Button", FlurryAndroid.Events.Last(e => e.name == "Went To Store").parameters["Source"]);
        Assert.True(Printed("[analytics] Went To Store {Source=Main Button}"));
    }
}
