/*
 * Counts rescues per zone and per run in fields, and keeps both credit balances and the best
 * leaderboard score in PlayerPrefs. CloseZone turns the zone counts into credit, adds it to the
 * balances and run totals, and zeroes the zone counts. CloseRun closes the final zone, copies the
 * run totals and marks the run over. StartNewRunIfOver clears the run counters later, on the next
 * rescue or zone close, so the last run's numbers stay readable until play resumes.
 */
using UnityEngine;

public class ScoreManager : MonoBehaviour
{
    private static ScoreManager singleton = null;
    public static ScoreManager Singleton
    {
        get { return singleton; }
    }

    private int kittiesRescuedThisZone = 0;
    private int goldenKittiesRescuedThisZone = 0;
    private int kittiesRescuedThisRun = 0;
    private int kittyCreditEarnedThisRun = 0;
    private int goldenKittyCreditEarnedThisRun = 0;
    private bool runIsOver = false;

    /// <summary>
    /// Snapshots of the last closed zone and run; only CloseZone and CloseRun change them.
    /// </summary>
    private int kittiesRescuedLastZone = 0;
    private int goldenKittiesRescuedLastZone = 0;
    private int bonusMultForLastHazardLevel = 0;
    private int kittyCreditEarnedLastZone = 0;
    private int goldenKittyCreditEarnedLastZone = 0;
    private int kittyCreditEarnedLastRun = 0;
    private int goldenKittyCreditEarnedLastRun = 0;

    void Awake()
    {
        singleton = this;
    }

    public int CurKittyCredit
    {
        get { return PlayerPrefs.GetInt("Kitty Credit"); }
    }

    public int CurGoldenKittyCredit
    {
        get { return PlayerPrefs.GetInt("Golden Kitty Credit"); }
    }

    public int KittiesRescuedLastZone
    {
        get { return kittiesRescuedLastZone; }
    }

    public int GoldenKittiesRescuedLastZone
    {
        get { return goldenKittiesRescuedLastZone; }
    }

    public int BonusMultForLastHazardLevel
    {
        get { return bonusMultForLastHazardLevel; }
    }

    public int KittyCreditEarnedLastZone
    {
        get { return kittyCreditEarnedLastZone; }
    }

    public int GoldenKittyCreditEarnedLastZone
    {
        get { return goldenKittyCreditEarnedLastZone; }
    }

    public int KittyCreditEarnedLastRun
    {
        get { return kittyCreditEarnedLastRun; }
    }

    public int GoldenKittyCreditEarnedLastRun
    {
        get { return goldenKittyCreditEarnedLastRun; }
    }

    public int LastLeaderboardScore
    {
        // Counts every kitty rescued this run, golden ones included, and keeps its value after the
        // run ends until the next rescue or zone close.
        get { return kittiesRescuedThisRun; }
    }

    public int HighestLeaderboardScore
    {
        get { return PlayerPrefs.GetInt("Highest Leaderboard Score"); }
        set { PlayerPrefs.SetInt("Highest Leaderboard Score", value); }
    }

    public void AddEarnedKittyCredits(int amount)
    {
        // Purchases and spending also come through here as signed additions, with no bound on the
        // result.
        PlayerPrefs.SetInt("Kitty Credit", CurKittyCredit + amount);
    }

    public void AddPurchasedKittyCredits(int amount)
    {
        AddEarnedKittyCredits(amount);
    }

    public void RemoveSpentKittyCredits(int amount)
    {
        AddEarnedKittyCredits(-amount);
    }

    public void AddEarnedGoldenKittyCredits(int amount)
    {
        PlayerPrefs.SetInt("Golden Kitty Credit", CurGoldenKittyCredit + amount);
    }

    public void AddPurchasedGoldenKittyCredits(int amount)
    {
        AddEarnedGoldenKittyCredits(amount);
    }

    public void RemoveSpentGoldenKittyCredits(int amount)
    {
        AddEarnedGoldenKittyCredits(-amount);
    }

    public void KittyRescued(bool isGolden)
    {
        StartNewRunIfOver();

        if (isGolden)
        {
            goldenKittiesRescuedThisZone++;
        }
        else
        {
            kittiesRescuedThisZone++;
        }
        kittiesRescuedThisRun++;
    }

    // credits what the zone just played earned, as MissionManager multiplies rewards
    public void CloseZone(int hazardLevel)
    {
        StartNewRunIfOver();

        int rewardMult = 1;
        // The doubler wins over the paid version: with it, credit is tripled; without it, a paid
        // copy doubles credit and a free copy keeps 1.
        if (GameStateManager.Singleton.HasKittyDoubler)
        {
            rewardMult = 3;
        }
        else if (!AdMobManager.IsFreeVersion)
        {
            rewardMult = 2;
        }

        kittiesRescuedLastZone = kittiesRescuedThisZone;
        goldenKittiesRescuedLastZone = goldenKittiesRescuedThisZone;
        bonusMultForLastHazardLevel = hazardLevel;
        // For example, 4 kitties at hazard 3 in a paid copy without the doubler give 4 * 3 * 2 =
        // 24. Golden credit ignores the hazard level, so 1 golden kitty gives 2.
        kittyCreditEarnedLastZone = kittiesRescuedThisZone * hazardLevel * rewardMult;
        goldenKittyCreditEarnedLastZone = goldenKittiesRescuedThisZone * rewardMult;

        AddEarnedKittyCredits(kittyCreditEarnedLastZone);
        AddEarnedGoldenKittyCredits(goldenKittyCreditEarnedLastZone);
        kittyCreditEarnedThisRun += kittyCreditEarnedLastZone;
        goldenKittyCreditEarnedThisRun += goldenKittyCreditEarnedLastZone;

        // Zeroing here stops a following CloseRun from crediting the same rescues a second time.
        kittiesRescuedThisZone = 0;
        goldenKittiesRescuedThisZone = 0;
    }

    public void CloseRun(int hazardLevel)
    {
        // The final zone is credited first so that it counts in the run totals copied below.
        CloseZone(hazardLevel);

        kittyCreditEarnedLastRun = kittyCreditEarnedThisRun;
        goldenKittyCreditEarnedLastRun = goldenKittyCreditEarnedThisRun;
        runIsOver = true;
    }

    private void StartNewRunIfOver()
    {
        if (runIsOver)
        {
            // The zone counters are left alone because CloseZone has already zeroed them.
            runIsOver = false;
            kittiesRescuedThisRun = 0;
            kittyCreditEarnedThisRun = 0;
            goldenKittyCreditEarnedThisRun = 0;
        }
    }

    public void ShowLeaderboard()
    {
        Social.ShowLeaderboardUI();
    }

    public void ResetPlayerProgress()
    {
        // The highest leaderboard score is kept.
        PlayerPrefs.DeleteKey("Kitty Credit");
        PlayerPrefs.DeleteKey("Golden Kitty Credit");
    }
}
