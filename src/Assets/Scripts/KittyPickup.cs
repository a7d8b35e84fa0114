/*
 * On the player's entry, an enabled pickup counts as golden when its kittyType equals
 * KittyManager's golden type. The rescue is then reported to scoring, metrics and the matching
 * mission goal before KittyManager.ConvertToKitty receives the pickup. The halo methods only
 * switch an optional effect object on or off.
 */
using UnityEngine;

// A kitty waiting in a zone; while enabled, Jones touching it rescues it.
public class KittyPickup : PlayerSensitiveRegion
{
    public string kittyType = string.Empty;
    public GameObject haloEffect;

    public void ShowHaloEffect()
    {
        if (haloEffect != null)
        {
            haloEffect.SetActive(true);
        }
    }

    public void HideHaloEffect()
    {
        if (haloEffect != null)
        {
            haloEffect.SetActive(false);
        }
    }

    public override void OnPlayerEnter(SideScrollingRunnerPlayerAI enteringPlayerAIComp)
    {
        // Unity still sends trigger messages to a disabled MonoBehaviour, so without this check,
        // disabling the component would not stop a rescue.
        if (!enabled)
        {
            return;
        }

        bool isGolden = kittyType == KittyManager.Singleton.goldenKittyType;
        ScoreManager.Singleton.KittyRescued(isGolden);
        MetricsManager.Singleton.SavedKitty(isGolden);
        if (isGolden)
        {
            MissionManager.Singleton.AddProgressTowardGoal(MissionManager.GoalType.CollectGoldenKitties, 1);
        }
        else
        {
            MissionManager.Singleton.AddProgressTowardGoal(MissionManager.GoalType.CollectKitties, 1);
        }

        KittyManager.Singleton.ConvertToKitty(this);
    }
}
