/*
 * Keeps this object alive across scene loads and runs the steps that span several managers. When
 * the player finishes a zone, scoring is closed at the current hazard level before HazardManager
 * raises that level, and BeatLevel progress is then set from LastHazardLevel, the level just
 * finished.
 */
using UnityEngine;

// The object holding the game's managers, kept across scene loads.
public class GlobalManagers : MonoBehaviour
{
    private static GlobalManagers singleton = null;
    public static GlobalManagers Singleton
    {
        get { return singleton; }
    }

    void Awake()
    {
        singleton = this;
        DontDestroyOnLoad(gameObject);
    }

    public void PlayerDivedIntoFirehouse()
    {
        ScoreManager.Singleton.CloseZone(HazardManager.Singleton.CurHazardLevel);
        MetricsManager.Singleton.EndOfLevelEvent();
        HazardManager.Singleton.ZoneCompleted();

        // Clearing first makes BeatLevel hold the latest level beaten instead of adding onto
        // earlier progress.
        MissionManager.Singleton.ClearProgressForGoal(MissionManager.GoalType.BeatLevel);
        MissionManager.Singleton.AddProgressTowardGoal(MissionManager.GoalType.BeatLevel, HazardManager.Singleton.LastHazardLevel);
    }

    public void TutorialCompleted()
    {
        GameStateManager.Singleton.TutorialCompleted();
    }

    public void ResetPlayerProgress()
    {
        ScoreManager.Singleton.ResetPlayerProgress();
        GameStateManager.Singleton.ResetPlayerProgress();
        MissionManager.Singleton.ClearAllGoalProgress();
        MissionManager.Singleton.ResetPlayerProgress();
        HazardManager.Singleton.ResetPlayerProgress();
    }
}
