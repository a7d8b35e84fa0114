/*
 * Stores the hazard level in PlayerPrefs, starting at 1 and capped at MaxHazardLevel, and keeps in
 * a field the level current when a zone ended or the player died. Completing a zone raises the
 * stored level, and dying sets it back to 1.
 */
using UnityEngine;

public class HazardManager : MonoBehaviour
{
    public const int MaxHazardLevel = 10;

    private static HazardManager singleton = null;
    public static HazardManager Singleton
    {
        get { return singleton; }
    }

    private int lastHazardLevel = 1;

    void Awake()
    {
        singleton = this;
        // Seeded from the stored level so LastHazardLevel is valid before any zone ends.
        lastHazardLevel = CurHazardLevel;
    }

    public int CurHazardLevel
    {
        get { return PlayerPrefs.GetInt("Hazard Level", 1); }
    }

    // the level of the zone just ended or died in
    public int LastHazardLevel
    {
        get { return lastHazardLevel; }
    }

    public bool IncreaseHazardLevel()
    {
        // At the cap, the level stays where it is and false is returned.
        if (CurHazardLevel >= MaxHazardLevel)
        {
            return false;
        }

        PlayerPrefs.SetInt("Hazard Level", CurHazardLevel + 1);
        return true;
    }

    public void ZoneCompleted()
    {
        lastHazardLevel = CurHazardLevel;
        IncreaseHazardLevel();
    }

    public void PlayerDied()
    {
        lastHazardLevel = CurHazardLevel;
        ResetPlayerProgress();
    }

    public void ResetPlayerProgress()
    {
        PlayerPrefs.SetInt("Hazard Level", 1);
    }
}
