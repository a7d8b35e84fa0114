/*
 * Keeps long-lived progress in PlayerPrefs (upgrade levels, perks, the tutorial flag and the times
 * of the last daily reward and rewarded tweet) and per-session state in fields: the golden kitty
 * timer, the death celebration flag and the picked daily reward. Daily and tweet rewards are gated
 * by HoursSince, which reads a stored tick count and treats a missing or unreadable value as
 * endlessly long ago. Rewards and continue payments move golden kitty credit through ScoreManager,
 * and MetricsManager is told of continues and tweets.
 */
using System;
using UnityEngine;

public class GameStateManager : MonoBehaviour
{
    public enum DailyRewards
    {
        SmallGKAmount,
        LargeGKAmount,
    }

    public const double HoursBetweenDailyRewards = 24.0;
    /// <summary>
    /// Compared with Random.value, which runs from 0 to 1, so roughly one pick in ten is the large
    /// reward.
    /// </summary>
    public const float LargeDailyRewardChance = 0.1f;
    public const float TimeBetweenGoldenKitties = 30.0f;

    private static GameStateManager singleton = null;
    public static GameStateManager Singleton
    {
        get { return singleton; }
    }

    /// <summary>
    /// ResetPlayerProgress clears only these keys, so a new level property needs its key added here
    /// to be reset; HasKittyDoubler and HasNineLives are not listed and survive a reset.
    /// </summary>
    private static readonly string[] upgradeLevelKeys =
    {
        "TakeMoreDamageAbilityLevel", "ChargeJumpAbilityLevel", "RegenerationAbilityLevel", "AirChargeAbilityLevel",
        "KittyMagnetPickupLevel", "HealthPickupLevel", "InvulnPickupLevel",
        "ExtraHealthBoostLevel", "KittyMagnetBoostLevel", "InvulnBoostLevel"
    };

    private float goldenKittyTimer = 0f;
    private bool deathCelebrationRequired = false;
    private bool curDailyRewardPicked = false;
    private DailyRewards curDailyReward = DailyRewards.SmallGKAmount;

    void Awake()
    {
        singleton = this;
    }

    void Update()
    {
        // Counts scaled time every frame until GoldenKittyWasSpawned zeroes it; it is not saved,
        // so each new instance starts from zero.
        goldenKittyTimer += Time.deltaTime;
    }

    /// <summary>
    /// Reads 0 when the key was never set; the setter stores any value without checking it.
    /// </summary>
    public int TakeMoreDamageAbilityLevel
    {
        get { return PlayerPrefs.GetInt("TakeMoreDamageAbilityLevel"); }
        set { PlayerPrefs.SetInt("TakeMoreDamageAbilityLevel", value); }
    }

    public int ChargeJumpAbilityLevel
    {
        get { return PlayerPrefs.GetInt("ChargeJumpAbilityLevel"); }
        set { PlayerPrefs.SetInt("ChargeJumpAbilityLevel", value); }
    }

    public int RegenerationAbilityLevel
    {
        get { return PlayerPrefs.GetInt("RegenerationAbilityLevel"); }
        set { PlayerPrefs.SetInt("RegenerationAbilityLevel", value); }
    }

    public int AirChargeAbilityLevel
    {
        get { return PlayerPrefs.GetInt("AirChargeAbilityLevel"); }
        set { PlayerPrefs.SetInt("AirChargeAbilityLevel", value); }
    }

    public int KittyMagnetPickupLevel
    {
        get { return PlayerPrefs.GetInt("KittyMagnetPickupLevel"); }
        set { PlayerPrefs.SetInt("KittyMagnetPickupLevel", value); }
    }

    public int HealthPickupLevel
    {
        get { return PlayerPrefs.GetInt("HealthPickupLevel"); }
        set { PlayerPrefs.SetInt("HealthPickupLevel", value); }
    }

    public int InvulnPickupLevel
    {
        get { return PlayerPrefs.GetInt("InvulnPickupLevel"); }
        set { PlayerPrefs.SetInt("InvulnPickupLevel", value); }
    }

    public int ExtraHealthBoostLevel
    {
        get { return PlayerPrefs.GetInt("ExtraHealthBoostLevel"); }
        set { PlayerPrefs.SetInt("ExtraHealthBoostLevel", value); }
    }

    public int KittyMagnetBoostLevel
    {
        get { return PlayerPrefs.GetInt("KittyMagnetBoostLevel"); }
        set { PlayerPrefs.SetInt("KittyMagnetBoostLevel", value); }
    }

    public int InvulnBoostLevel
    {
        get { return PlayerPrefs.GetInt("InvulnBoostLevel"); }
        set { PlayerPrefs.SetInt("InvulnBoostLevel", value); }
    }

    public bool HasKittyDoubler
    {
        // Only a stored 1 counts as owned; any other value reads as false.
        get { return PlayerPrefs.GetInt("HasKittyDoubler") == 1; }
        set { PlayerPrefs.SetInt("HasKittyDoubler", value ? 1 : 0); }
    }

    public bool HasNineLives
    {
        get { return PlayerPrefs.GetInt("HasNineLives") == 1; }
        set { PlayerPrefs.SetInt("HasNineLives", value ? 1 : 0); }
    }

    public bool PlayerWantsToContinue(bool boughtOnSpot)
    {
        // The cost grows with the hazard level: at level 3 and a per-level cost of 5 it is 15. A
        // short balance returns false before anything is deducted.
        int cost = HazardManager.Singleton.CurHazardLevel * ContinueScreenHandler.GKCostPerLevelForContinue;
        if (ScoreManager.Singleton.CurGoldenKittyCredit < cost)
        {
            return false;
        }

        ScoreManager.Singleton.RemoveSpentGoldenKittyCredits(cost);
        MetricsManager.Singleton.Continued(boughtOnSpot);
        return true;
    }

    public bool ShouldSpawnGoldenKitty
    {
        get { return goldenKittyTimer >= TimeBetweenGoldenKitties; }
    }

    public void GoldenKittyWasSpawned()
    {
        goldenKittyTimer = 0f;
    }

    public bool DeathCelebrationRequired
    {
        get { return deathCelebrationRequired; }
    }

    public void PlayerDied()
    {
        deathCelebrationRequired = true;
    }

    public void DeathCelebrationCompleted()
    {
        deathCelebrationRequired = false;
    }

    public bool IsTimeForTutorial
    {
        // A missing key reads as 0, so the tutorial shows on a fresh install and again after
        // ResetPlayerProgress.
        get { return PlayerPrefs.GetInt("TutorialCompleted") == 0; }
    }

    public void TutorialCompleted()
    {
        PlayerPrefs.SetInt("TutorialCompleted", 1);
    }

    public int SmallDailyGKRewardAmount
    {
        get { return 2; }
    }

    public int LargeDailyGKRewardAmount
    {
        get { return 10; }
    }

    public bool IsTimeForDailyRewards
    {
        get { return HoursSince("LastDailyRewardTime") >= HoursBetweenDailyRewards; }
    }

    public DailyRewards CurDailyReward
    {
        get
        {
            if (!curDailyRewardPicked)
            {
                // Picked on the first read and then held until DailyRewardDisplayed, so the reward
                // shown and the reward paid always match.
                curDailyReward = UnityEngine.Random.value < LargeDailyRewardChance ? DailyRewards.LargeGKAmount : DailyRewards.SmallGKAmount;
                curDailyRewardPicked = true;
            }
            return curDailyReward;
        }
    }

    public void DailyRewardDisplayed()
    {
        if (CurDailyReward == DailyRewards.LargeGKAmount)
        {
            ScoreManager.Singleton.AddEarnedGoldenKittyCredits(LargeDailyGKRewardAmount);
        }
        else
        {
            ScoreManager.Singleton.AddEarnedGoldenKittyCredits(SmallDailyGKRewardAmount);
        }

        // Clearing the pick makes the next reward roll again. The time is saved as UTC ticks in a
        // string because PlayerPrefs has no 64-bit integer type.
        curDailyRewardPicked = false;
        PlayerPrefs.SetString("LastDailyRewardTime", string.Empty + DateTime.UtcNow.Ticks);
    }

    public bool IsTimeForRewardedTweet
    {
        get { return HoursSince("LastRewardedTweetTime") >= HoursBetweenDailyRewards; }
    }

    public void RewardedTweetTweeted()
    {
        // Read before the new time is stored, so the metric records whether this tweet earned
        // credit; tweets inside the gap are still reported, as unrewarded.
        bool wasRewarded = IsTimeForRewardedTweet;
        if (wasRewarded)
        {
            ScoreManager.Singleton.AddEarnedGoldenKittyCredits(SmallDailyGKRewardAmount);
            PlayerPrefs.SetString("LastRewardedTweetTime", string.Empty + DateTime.UtcNow.Ticks);
        }

        MetricsManager.Singleton.ScoreTweet(wasRewarded, false);
    }

    private double HoursSince(string timeKey)
    {
        long ticks;
        if (!long.TryParse(PlayerPrefs.GetString(timeKey), out ticks))
        {
            return double.MaxValue;
        }

        // A time stored 30 hours ago gives 30.0 and passes the 24-hour check; a stored time in the
        // future gives a negative value and holds the reward back.
        return (DateTime.UtcNow - new DateTime(ticks, DateTimeKind.Utc)).TotalHours;
    }

    public void ResetPlayerProgress()
    {
        foreach (string key in upgradeLevelKeys)
        {
            PlayerPrefs.DeleteKey(key);
        }
        PlayerPrefs.DeleteKey("TutorialCompleted");
    }
}
