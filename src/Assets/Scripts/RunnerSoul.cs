using UnityEngine;

public class RunnerSoul : MonoBehaviour
{
    public const string FirstFirehouseSceneName = "Firehouse";

    // the run ends in death, and the Meow Squad brings Jones back to the first firehouse
    public void ForceDeath()
    {
        HazardManager.Singleton.PlayerDied();
        MetricsManager.Singleton.Died();
        MissionManager.Singleton.PlayerDying();
        ScoreManager.Singleton.CloseRun(HazardManager.Singleton.LastHazardLevel);
        GameStateManager.Singleton.PlayerDied();

        Application.LoadLevel(FirstFirehouseSceneName);
    }
}
