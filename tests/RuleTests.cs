/*
 * Calls the mission, score, hazard and game-state singletons directly, with no taps, and checks
 * the numbers they produce: mission progress and rewards, per-zone and per-run earnings, the
 * hazard range, 24-hour timing and the price of continuing. The default launch is premium; free
 * builds and relaunches sharing a prefs file are started inside the tests that need them.
 */
using System;
using System.IO;
using UnityEngine;
using Xunit;

// The rules the game rests on: missions, credits, hazard, daily timing and continuing.
public class RuleTests : GameTest
{
    /// <summary>
    /// Returns the first mission's name along with its progress and reward, discarding the other
    /// outputs of GetFirstMission.
    /// </summary>
    static string FirstMission(out int progress, out int reward)
    {
        string name;
        string desc;
        int target;
        MissionManager.RewardType rewardType;
        MissionManager.Singleton.GetFirstMission(out name, out desc, out progress, out target, out rewardType, out reward);
        return name;
    }

    [Fact]
    public void BeatLevelTakesTheLevelAndCompletionPaysAndMovesOn()
    {
        MissionManager.Singleton.AddProgressTowardGoal(MissionManager.GoalType.BeatLevel, 1);
        MissionManager.Singleton.AddProgressTowardGoal(MissionManager.GoalType.BeatLevel, 1);
        Assert.True(MissionManager.Singleton.UpdateFirstMission());
        // Two BeatLevel steps complete the opening mission, and its reward leaves 2 GK.
        Assert.Equal(2, ScoreManager.Singleton.CurGoldenKittyCredit);

        int progress;
        int reward;
        Assert.Equal("Must Go Faster", FirstMission(out progress, out reward));
        Assert.Equal(0, progress);
        Assert.Equal(2, reward);

        // 4 then 3 EscapeFire steps add up to 7 without completing the next mission, so progress
        // accumulates across updates.
        MissionManager.Singleton.AddProgressTowardGoal(MissionManager.GoalType.EscapeFire, 4);
        Assert.False(MissionManager.Singleton.UpdateFirstMission());
        MissionManager.Singleton.AddProgressTowardGoal(MissionManager.GoalType.EscapeFire, 3);
        Assert.False(MissionManager.Singleton.UpdateFirstMission());
        Assert.Equal(7, MissionManager.Singleton.GetFirstMissionProgress());

        string prefsFile = Path.Combine(Path.GetTempPath(), Path.GetRandomFileName());
        Start(false, prefsFile);
        // Writes the three mission slot indices into prefs, then relaunches with the same file so
        // the new launch loads them.
        PlayerPrefs.SetInt("Cur First Mission Index", 2);
        PlayerPrefs.SetInt("Cur Second Mission Index", 10);
        PlayerPrefs.SetInt("Cur Third Mission Index", 1);
        game.Step();
        Start(false, prefsFile);
        File.Delete(prefsFile);
        MissionManager.Singleton.AddProgressTowardGoal(MissionManager.GoalType.CollectKitties, 5);
        MissionManager.Singleton.UpdateFirstMission();
        MissionManager.Singleton.UpdateSecondMission();
        Assert.Equal(5, MissionManager.Singleton.GetFirstMissionProgress());
        Assert.Equal(5, MissionManager.Singleton.GetSecondMissionProgress());
        // One CollectKitties count of 5 reaches both the first and second slots, and the shared
        // goal counter reads 0 once the slots have been updated.
        Assert.Equal(0, MissionManager.Singleton.GetProgressTowardGoal(MissionManager.GoalType.CollectKitties));
    }

    [Fact]
    public void RewardsAreDoubledInPremiumAndTripledWithTheDoubler()
    {
        Start(true, null);
        MissionManager.Singleton.GiveRewardForMission(MissionManager.RewardType.GK_Gift, 2);
        MissionManager.Singleton.GiveRewardForMission(MissionManager.RewardType.K_Gift, 10);
        // In the free build, rewards are paid at face value: 2 GK and 10 k.
        Assert.Equal(2, ScoreManager.Singleton.CurGoldenKittyCredit);
        Assert.Equal(10, ScoreManager.Singleton.CurKittyCredit);

        Start(false, null);
        MissionManager.Singleton.GiveRewardForMission(MissionManager.RewardType.GK_Gift, 2);
        // Premium doubles the GK gift: 2 becomes 4.
        Assert.Equal(4, ScoreManager.Singleton.CurGoldenKittyCredit);
        GameStateManager.Singleton.HasKittyDoubler = true;
        MissionManager.Singleton.GiveRewardForMission(MissionManager.RewardType.GK_Gift, 2);
        // With the doubler the same 2 GK gift pays 6 rather than 4, so the total goes from 4 to
        // 10.
        Assert.Equal(10, ScoreManager.Singleton.CurGoldenKittyCredit);
        // A reward of type None pays nothing, whatever its amount.
        MissionManager.Singleton.GiveRewardForMission(MissionManager.RewardType.None, 2);
        Assert.Equal(10, ScoreManager.Singleton.CurGoldenKittyCredit);
    }

    [Fact]
    public void MissionsAreKeptBetweenLaunchesAndRunOutWhenAllAreDone()
    {
        string prefsFile = Path.Combine(Path.GetTempPath(), Path.GetRandomFileName());
        Start(false, prefsFile);
        MissionManager.Singleton.AddProgressTowardGoal(MissionManager.GoalType.CollectKitties, 5);
        MissionManager.Singleton.UpdateThirdMission();
        game.Step();

        Start(false, prefsFile);
        Assert.Equal(5, MissionManager.Singleton.GetThirdMissionProgress());
        // Marks every mission complete and clears the first slot's index, so the next launch has
        // no mission left to pick for it.
        PlayerPrefs.SetString("Mission Complete States", new string('1', 200));
        PlayerPrefs.DeleteKey("Cur First Mission Index");
        game.Step();

        Start(false, prefsFile);
        File.Delete(prefsFile);
        int progress;
        int reward;
        // With no missions left, the first slot shows the closing mission with reward 0, and it
        // never completes.
        Assert.Equal("You Are Awesome", FirstMission(out progress, out reward));
        Assert.Equal(0, reward);
        Assert.False(MissionManager.Singleton.UpdateFirstMission());
    }

    [Fact]
    public void ZoneEarningsFollowKittiesHazardAndVersion()
    {
        HazardManager.Singleton.IncreaseHazardLevel();
        HazardManager.Singleton.IncreaseHazardLevel();
        ScoreManager.Singleton.KittyRescued(false);
        ScoreManager.Singleton.KittyRescued(false);
        ScoreManager.Singleton.KittyRescued(true);
        GlobalManagers.Singleton.PlayerDivedIntoFirehouse();

        Assert.Equal(3, ScoreManager.Singleton.BonusMultForLastHazardLevel);
        // Each ordinary kitty pays the bonus multiplier for the hazard level of the zone and is
        // then doubled in premium: 2 kitties × 3 × 2 = 12.
        Assert.Equal(2 * 3 * 2, ScoreManager.Singleton.KittyCreditEarnedLastZone);
        // Golden kitties ignore the hazard multiplier and are only doubled in premium: 1 × 2 = 2.
        Assert.Equal(1 * 2, ScoreManager.Singleton.GoldenKittyCreditEarnedLastZone);
        Assert.Equal(3, HazardManager.Singleton.LastHazardLevel);
        Assert.Equal(4, HazardManager.Singleton.CurHazardLevel);
        // Diving into the firehouse ends the zone: the hazard rises from 3 to 4, and BeatLevel
        // progress matches the hazard level reached.
        Assert.Equal(3, MissionManager.Singleton.GetProgressTowardGoal(MissionManager.GoalType.BeatLevel));

        GameStateManager.Singleton.HasKittyDoubler = true;
        ScoreManager.Singleton.KittyRescued(false);
        GlobalManagers.Singleton.PlayerDivedIntoFirehouse();
        // At hazard 4 the doubler triples instead of doubling: 1 kitty × 4 × 3 = 12.
        Assert.Equal(4 * 3, ScoreManager.Singleton.KittyCreditEarnedLastZone);
        Assert.Equal(12 + 12, ScoreManager.Singleton.CurKittyCredit);

        Start(true, null);
        ScoreManager.Singleton.KittyRescued(false);
        GlobalManagers.Singleton.PlayerDivedIntoFirehouse();
        // The relaunch is a free build back at hazard 1, so one kitty pays 1 × 1 = 1.
        Assert.Equal(1, ScoreManager.Singleton.KittyCreditEarnedLastZone);
    }

    [Fact]
    public void RunTotalsAddUpItsZonesAndANewRunStartsAfresh()
    {
        ScoreManager.Singleton.KittyRescued(false);
        ScoreManager.Singleton.CloseZone(1);
        ScoreManager.Singleton.KittyRescued(true);
        ScoreManager.Singleton.KittyRescued(false);
        ScoreManager.Singleton.CloseRun(2);

        // Zone 1 pays 1 kitty × 1 × 2 = 2 and zone 2 pays 1 kitty × 2 × 2 = 4; the golden kitty
        // adds 1 × 2 = 2 GK to the run.
        Assert.Equal(2 + 4, ScoreManager.Singleton.KittyCreditEarnedLastRun);
        Assert.Equal(2, ScoreManager.Singleton.GoldenKittyCreditEarnedLastRun);
        // The leaderboard score counts every kitty rescued during the run, golden included: 3.
        Assert.Equal(3, ScoreManager.Singleton.LastLeaderboardScore);

        ScoreManager.Singleton.KittyRescued(false);
        // A rescue after CloseRun starts a new count, so the score is 1 again.
        Assert.Equal(1, ScoreManager.Singleton.LastLeaderboardScore);
        ScoreManager.Singleton.RemoveSpentKittyCredits(5);
        // Spending 5 of the 6 k earned leaves 1.
        Assert.Equal(1, ScoreManager.Singleton.CurKittyCredit);
    }

    [Fact]
    public void HazardStopsAtTenAndDeathPutsItBackToOne()
    {
        // Starting from 1, nine increases succeed and the tenth fails at MaxHazardLevel.
        for (int i = 1; i < HazardManager.MaxHazardLevel; i++)
        {
            Assert.True(HazardManager.Singleton.IncreaseHazardLevel());
        }
        Assert.False(HazardManager.Singleton.IncreaseHazardLevel());
        // A dive at the maximum keeps the hazard at 10.
        GlobalManagers.Singleton.PlayerDivedIntoFirehouse();
        Assert.Equal(10, HazardManager.Singleton.CurHazardLevel);

        // A death resets the current hazard to 1 while the last level keeps the 10 that was
        // reached.
        game.Player.GetComponent<RunnerSoul>().ForceDeath();
        Assert.Equal(1, HazardManager.Singleton.CurHazardLevel);
        Assert.Equal(10, HazardManager.Singleton.LastHazardLevel);
    }

    [Fact]
    public void DailyRewardAndRewardedTweetComeOnceEvery24Hours()
    {
        Assert.True(GameStateManager.Singleton.IsTimeForDailyRewards);
        GameStateManager.Singleton.DailyRewardDisplayed();
        Assert.False(GameStateManager.Singleton.IsTimeForDailyRewards);
        // The stored time is a decimal tick count: 23 hours ago is not due yet, 25 hours ago is.
        PlayerPrefs.SetString("LastDailyRewardTime", string.Empty + DateTime.UtcNow.AddHours(-23).Ticks);
        Assert.False(GameStateManager.Singleton.IsTimeForDailyRewards);
        PlayerPrefs.SetString("LastDailyRewardTime", string.Empty + DateTime.UtcNow.AddHours(-25).Ticks);
        Assert.True(GameStateManager.Singleton.IsTimeForDailyRewards);

        int gk = ScoreManager.Singleton.CurGoldenKittyCredit;
        GameStateManager.Singleton.RewardedTweetTweeted();
        // Only the first tweet in the period pays SmallDailyGKRewardAmount; the second pays
        // nothing and is logged with a different reaction.
        GameStateManager.Singleton.RewardedTweetTweeted();
        Assert.Equal(gk + GameStateManager.Singleton.SmallDailyGKRewardAmount, ScoreManager.Singleton.CurGoldenKittyCredit);
        Assert.Equal("Tweeted Rewarded", FlurryAndroid.Events.Find(e => e.name == "Score Tweet").parameters["Reaction"]);
        Assert.Equal("Tweeted", FlurryAndroid.Events.FindLast(e => e.name == "Score Tweet").parameters["Reaction"]);
    }

    [Fact]
    public void ContinuingCostsTheHazardLevelInGKOnlyWhenAffordable()
    {
        HazardManager.Singleton.IncreaseHazardLevel();
        HazardManager.Singleton.IncreaseHazardLevel();
        ScoreManager.Singleton.AddEarnedGoldenKittyCredits(5);
        // At hazard 3 continuing costs 6 GK, so 5 GK is refused and left untouched.
        Assert.False(GameStateManager.Singleton.PlayerWantsToContinue(false));
        Assert.Equal(5, ScoreManager.Singleton.CurGoldenKittyCredit);

        ScoreManager.Singleton.AddEarnedGoldenKittyCredits(1);
        Assert.True(GameStateManager.Singleton.PlayerWantsToContinue(false));
        // With 6 GK the continue goes through and the whole 6 is spent.
        Assert.Equal(0, ScoreManager.Singleton.CurGoldenKittyCredit);
        Assert.Equal("GK", FlurryAndroid.Events.Find(e => e.name == "Continued").parameters["Payment"]);
    }
}
