/*
 * Plays the firehouse through the game harness and checks what the screens show and what the
 * singleton managers hold. The tests cover the first-visit welcome and tutorial, the daily reward
 * and news, missions, end-of-zone and death reports, zone loading and the upstairs shop. Each test
 * waits out seconds of game time, taps buttons, then reads labels by object name. The waits are
 * part of what is tested: several screens are checked at one moment and again later, so changing a
 * wait can move an assert to the wrong side of a change on screen.
 */
using System.Linq;
using UnityEngine;
using Xunit;

// The firehouse downstairs and upstairs, played as the example plays them.
public class FirehouseTests : GameTest
{
    [Fact]
    public void FirstVisitSkipGivesCreditAdviceAndStore()
    {
        game.Wait(2f);
        Assert.StartsWith("Welcome to Jones On Fire.", Text("Text Window Label"));

        Tap("SKIP");

        // Skipping grants 150k, the same credit that finishing the tutorial gives further down.
        Assert.Equal(150, ScoreManager.Singleton.CurKittyCredit);
        Assert.Contains("OUTRUN THE FIRE", Text("Text Window Label"));
        Assert.False(GameStateManager.Singleton.IsTimeForTutorial);
        Assert.True(Logged("Skipped Tutorial"));
        Tap("STORE");
        game.Wait(3f);
        Assert.True(GUIManager.Singleton.IsFirehouseShopUIActive());
    }

    [Fact]
    public void TutorialButtonLoadsTheTutorialZone()
    {
        game.Wait(2f);
        Tap("TUTORIAL");
        game.Wait(1.5f);

        Assert.Equal(Game.TutorialZoneSceneName, Application.loadedLevelName);
        // The tutorial zone carries its own firehouse, marked as the tutorial one.
        Assert.True(game.Firehouse.isTutorialFirehouse);
        Assert.True(Logged("Started Tutorial"));
    }

    [Fact]
    public void EndOfTutorialCreditsGoesToStoreThenDownstairsToNextLevel()
    {
        game.Wait(2f);
        Tap("TUTORIAL");
        game.Wait(1.5f);
        game.Arrive();
        game.Wait(3f);

        Assert.Equal(150, ScoreManager.Singleton.CurKittyCredit);
        Assert.Contains("Saving kitties gets you k", Text("Text Window Label"));
        Tap("CONTINUE", 20f);
        game.Wait(3f);
        Assert.False(GameStateManager.Singleton.IsTimeForTutorial);
        Assert.True(GUIManager.Singleton.IsFirehouseShopUIActive());

        Tap("LEFT POLE");
        game.Wait(1.5f);
        Assert.Contains(Application.loadedLevelName, Game.ZoneSceneNames);
    }

    [Fact]
    public void DailyRewardPrimedThenGivenThenNews()
    {
        // The tutorial is marked done before any time passes, so the text window opens on the
        // daily reward instead of the welcome.
        GameStateManager.Singleton.TutorialCompleted();
        game.Wait(1.5f);
        Assert.StartsWith("DAILY REWARD PRIMED", Text("Text Window Label"));
        game.Wait(0.5f);
        // The same message is read half a second later, by which time its text ends in a full
        // stop.
        Assert.EndsWith(".", Text("Text Window Label"));

        WaitFor(() => Text("Text Window Label").StartsWith("DAILY REWARD: "));
        int reward = ScoreManager.Singleton.CurGoldenKittyCredit;
        // The reward is whichever of the two amounts came up, so the test reads it back and
        // expects the label to show it with GK, for example 5 gives "5GK".
        Assert.Contains(reward, new[] { GameStateManager.Singleton.SmallDailyGKRewardAmount, GameStateManager.Singleton.LargeDailyGKRewardAmount });
        Assert.Contains(reward + "GK", Text("Text Window Label"));
        Assert.False(GameStateManager.Singleton.IsTimeForDailyRewards);

        Tap("CONTINUE", 20f);
        Assert.StartsWith("LATEST NEWS", Text("Text Window Label"));
        Tap("SKIP");
        game.Wait(1.5f);
        Assert.True(GUIManager.Singleton.IsFirehouseMainRoomUIActive());
        // Skipping the news leaves the golden kitty credit as the reward left it.
        Assert.Equal(reward, ScoreManager.Singleton.CurGoldenKittyCredit);
    }

    [Fact]
    public void MissionsShowProgressLeaderboardAndTweetThenIdle()
    {
        StartAtIdle();
        // Progress of 199 toward a goal of 200 shows as "0 / 200" on arrival and "199 / 200" three
        // seconds later.
        MissionManager.Singleton.AddProgressTowardGoal(MissionManager.GoalType.CollectKitties, 199);
        FireDoorAI innerDoor = game.Firehouse.innerFireDoor.SpawnedObject.GetComponent<FireDoorAI>();
        Assert.True(innerDoor.IsOpen && game.Firehouse.runButtonScreen.IsOpen);
        Tap("MISSIONS");
        game.Wait(2f);
        Assert.False(innerDoor.IsOpen || game.Firehouse.runButtonScreen.IsOpen);
        Assert.True(game.Player.GetComponent<Animation>().IsPlaying("JumpToLookingAtScreen"));
        Assert.Equal(GameObject.Find("Firehouse Main Room Downstairs Screen Stand Pos").transform.position, game.Player.transform.position);

        string[] names = Object.FindObjectsOfType<UILabel>().Where(l => l.name == "Mission Name Label").Select(l => l.text).ToArray();
        Assert.Equal(new[] { "It Begins", "Hop To It", "Mini Meow" }, names);
        Assert.Equal("0 / 200", Text("Mission Progress Label"));
        game.Wait(3f);
        Assert.Equal("199 / 200", Text("Mission Progress Label"));
        Assert.StartsWith("Rescue 200 kitties", Text("Mission Desc Label"));
        Tap("CONTINUE", 20f);
        Assert.Equal("0", Text("Final Score Label"));
        Assert.True(game.Tap("TWEET"));
        Tap("CONTINUE");
        game.Wait(1.5f);

        // Text gives null once no label of that name is left, showing that the missions screen has
        // been taken down.
        Assert.Null(Text("Mission Name Label"));
        Assert.True(GUIManager.Singleton.IsFirehouseMainRoomUIActive());
    }

    [Fact]
    public void EndOfZoneReportsEarningsMissionsLeaderboardAndRewardedTweet()
    {
        StartAtIdle();
        RunToZone();
        game.Kitties(3);
        game.GoldenKitty();
        game.Wait(0.2f);
        game.Arrive();
        // The score label is waited on until it is both present and filled in, since it can exist
        // empty before its text arrives.
        WaitFor(() => Text("End Of Level Score Label") != string.Empty && Text("End Of Level Score Label") != null);

        Assert.Equal("HAZARD 1 COMPLETED", Text("End Of Level Title Label"));
        // The deadly fire stands 12 units back along z from the firehouse.
        Assert.Equal(game.Firehouse.transform.position.z - 12f, GameObject.Find(FirehousePrefabs.DeadlyFireType).transform.position.z);
        Assert.Contains("saving 3 kitties and 1 golden kitties", Text("End Of Level Desc Label"));
        // At bonus 1X, 3 kitties earn 6k, which is 2k each, and 1 golden kitty earns 2GK.
        Assert.Equal("Hazard Bonus: 1X Earned: 6k 2GK", Text("End Of Level Score Label"));
        Assert.Equal(6, ScoreManager.Singleton.CurKittyCredit);
        Assert.Equal("6k", Text("Main Room K Label"));
        // Completing the zone raises the hazard level from 1 to 2.
        Assert.Equal(2, HazardManager.Singleton.CurHazardLevel);

        Tap("CONTINUE", 20f);
        WaitFor(() => Object.FindObjectsOfType<UILabel>().Any(l => l.text == "Must Go Faster"));
        // This is the 2GK earned in the run plus 2 more, counted by the time the Must Go Faster
        // label shows.
        Assert.Equal(2 + 2, ScoreManager.Singleton.CurGoldenKittyCredit);
        Tap("CONTINUE", 20f);
        // The final score of 4 is the 3 kitties plus the 1 golden kitty, and the tweet text
        // carries the same 4.
        Assert.Equal("4", Text("Final Score Label"));
        Assert.Equal(4, ScoreManager.Singleton.HighestLeaderboardScore);

        Tap("TWEET");
        Assert.True(Printed("[url] open https://twitter.com/intent/tweet?text=I%20just%20rescued%204%20kitties"));
        // Tweeting adds the small daily amount on top of the 4GK.
        Assert.Equal(4 + GameStateManager.Singleton.SmallDailyGKRewardAmount, ScoreManager.Singleton.CurGoldenKittyCredit);
        Tap("CONTINUE");
        game.Wait(2f);
        Assert.True(GUIManager.Singleton.IsFirehouseMainRoomUIActive());
    }

    [Fact]
    public void DeathReportsTheRunAndItsAfterActionReport()
    {
        StartAtIdle();
        RunToZone();
        game.Kitties(2);
        game.Wait(0.2f);
        Tap("MENU");
        Tap("EXTRAS");
        // The death is reached through the in-run menu, after which the first firehouse scene is
        // loaded.
        Tap("RESET HAZARD LEVEL");
        game.Wait(0.5f);

        Assert.Equal(RunnerSoul.FirstFirehouseSceneName, Application.loadedLevelName);
        // Two kitties at the same 2k rate give 4k, and no golden kitties give 0GK.
        WaitFor(() => Text("End Of Level Score Label") == "Hazard Bonus: 1X Earned: 4k 0GK");
        Assert.Equal("RUN COMPLETED", Text("End Of Level Title Label"));
        Assert.Contains("saved 2 kitties", Text("End Of Level Desc Label"));
        Tap("CONTINUE", 20f);
        Tap("CONTINUE", 20f);
        Assert.Equal("2", Text("Final Score Label"));
        Tap("CONTINUE", 20f);
        WaitFor(() => Text("K Earned Label") == "4k" && Text("GK Earned Label") == "0GK");
        Tap("SKIP");
        game.Wait(1.5f);
        Assert.False(GameStateManager.Singleton.DeathCelebrationRequired);
        Assert.True(GUIManager.Singleton.IsFirehouseMainRoomUIActive());
    }

    [Fact]
    public void RunLoadsARandomZoneAtTheCurrentHazard()
    {
        StartAtIdle();
        // Raising the hazard once from level 1 makes the next run log "Start Of Level 2", with the
        // loaded scene as its level name.
        HazardManager.Singleton.IncreaseHazardLevel();
        RunToZone();

        Assert.Equal(2, HazardManager.Singleton.CurHazardLevel);
        FlurryAndroid.LoggedEvent start = FlurryAndroid.Events.Last(e => e.name.StartsWith("Start Of Level"));
        Assert.Equal("Start Of Level 2", start.name);
        Assert.Equal(Application.loadedLevelName, start.parameters["Level Name"]);
    }

    [Fact]
    public void UpgradesUpstairsAndPoleButtonsBackDown()
    {
        StartAtIdle();
        Tap("UPGRADES");
        // At 0.7 seconds the player is still jumping and the shop is hidden; half a second later
        // it is shown, so these two waits bracket the moment it opens.
        game.Wait(0.7f);
        Assert.True(game.Player.GetComponent<Animation>().IsPlaying("JumpToLookingAtScreen"));
        Assert.False(GUIManager.Singleton.IsFirehouseShopUIActive());
        game.Wait(0.5f);
        Assert.True(GUIManager.Singleton.IsFirehouseShopUIActive());
        Assert.True(Shows("ABILITIES"));

        Tap("RIGHT POLE");
        game.Wait(1.5f);
        Assert.True(GUIManager.Singleton.IsFirehouseMainRoomUIActive());
        // After sliding down the pole the RUN button can be tapped again.
        Assert.True(game.Tap("RUN"));
    }
}
