/*
 * Drives one mission row on the HUD: labels for name, description and a "current / target" count,
 * and a slider that holds progress as a fraction of the target. Callers fill it with SetName,
 * SetDesc, SetProgress and SetReward, then call LerpToProgress or LerpToComplete. Update then
 * slides the bar toward the new value over MissionUpdateTime seconds of real time, rewriting the
 * count and playing a tick sound as whole steps are crossed. When an animation ends at or past the
 * target, MissionComplete replaces the description with reward text and tells the idling kitties
 * group to celebrate.
 */
using UnityEngine;

public class MissionProgressElementHandler : MonoBehaviour
{
    public const float MissionUpdateTime = 1.0f;
    public const float MissionCompletionTime = 3.0f;

    public UILabel nameLabel;
    public UILabel descLabel;
    public UILabel progressLabel;

    public UISlider progressBar;

    private GameObject idlingKittiesGroup;
    public AudioClip soundPerTick;

    /// <summary>
    /// -1 means no animation is running; Update only moves the slider while lerpToProgress is zero
    /// or more.
    /// </summary>
    private int lerpFromProgress = -1;
    private int lerpToProgress = -1;

    private int curProgress = 0;
    private int targetProgress = 0;

    /// <summary>
    /// Refreshed at the end of every Update, even when idle, so the first animated frame measures
    /// one frame's gap rather than the time since the row was created.
    /// </summary>
    private float lastRealTime = 0f;

    private float lerpToTime = 0f;

    private MissionManager.RewardType rewardType;
    private int rewardAmount;

    void Update()
    {
        if (lerpToProgress >= 0)
        {
            //do lerpTo
            float timeSinceLast = Time.realtimeSinceStartup - lastRealTime;

            // Share of the whole animation that this frame covers, using unscaled real time so
            // changes to Time.timeScale do not slow it.
            float percent = timeSinceLast / lerpToTime;
            // Total slider distance of the animation. Example: from 2 to 5 with target 10 gives
            // 0.3, so a 0.02 s frame with lerpToTime 1 adds 0.006 to the slider.
            float valuePerPercent = ( (float)lerpToProgress - lerpFromProgress ) / targetProgress;
            
            progressBar.sliderValue += valuePerPercent * percent;

            // The shown count is the slider floored to a whole step, so at most one tick sound
            // plays per frame even if several steps are crossed.
            int newCurProgress = (int)(targetProgress * progressBar.sliderValue);

            if(soundPerTick != null)
            {
                if(newCurProgress > curProgress)
                {
                    AudioSourceEx.PlayClipAtPoint(soundPerTick, gameObject.transform.position);
                }
            }

            progressLabel.text = newCurProgress + " / " + targetProgress;
            curProgress = newCurProgress;

            // Any overshoot is clamped back to the exact end fraction and the exact integer count,
            // then the animation is cleared.
            if(progressBar.sliderValue >= ((float)lerpToProgress / targetProgress))
            {
                progressBar.sliderValue = ((float)lerpToProgress / targetProgress);
                curProgress = lerpToProgress;
                progressLabel.text = curProgress + " / " + targetProgress;
                lerpToProgress = -1;

                // Only an animation that ends at or past the target switches the row to its reward
                // text.
                if(curProgress >= targetProgress)
                {
                    MissionComplete();
                }
            }
        }

        lastRealTime = Time.realtimeSinceStartup;
    }

    private void MissionComplete()
    {
        string rewardText = "Mission: COMPLETE\nReward: ";
        if (rewardType == MissionManager.RewardType.K_Gift)
        {
            rewardText += string.Empty + rewardAmount + "k";

            if(GameStateManager.Singleton.HasKittyDoubler)
            {
                rewardText += " " + StoreScreenHandler.GKFontHeader + "(DOUBLER)[-]";
            }
        }
        else if (rewardType == MissionManager.RewardType.GK_Gift)
        {
            rewardText += StoreScreenHandler.GKFontHeader + rewardAmount + StoreScreenHandler.GKSymbol + "[-]";

            if (GameStateManager.Singleton.HasKittyDoubler)
            {
                rewardText += " " + StoreScreenHandler.GKFontHeader + "(DOUBLER)[-]";
            }
        }
        else
        {
            rewardText += "NONE";
        }

        SetDesc(rewardText);

        if (idlingKittiesGroup != null)
        {
            // DontRequireReceiver lets the broadcast go out without error when nothing in the
            // group handles KittyCelebration.
            idlingKittiesGroup.BroadcastMessage("KittyCelebration", SendMessageOptions.DontRequireReceiver);
        }
    }

    public void SetName(string newName)
    {
        nameLabel.text = newName;
    }

    public void SetDesc(string newDesc)
    {
        descLabel.text = newDesc;
    }

    public void SetProgress(int newCurProgress, int newTargetProgress)
    {
        curProgress = newCurProgress;
        targetProgress = newTargetProgress;

        progressLabel.text = curProgress + " / " + targetProgress;
        float newSliderValue = (float)curProgress / targetProgress;

        progressBar.sliderValue = newSliderValue;
    }

    public void SetReward(MissionManager.RewardType newRewardType, int newRewardAmount)
    {
        rewardType = newRewardType;
        rewardAmount = newRewardAmount;
    }

    public void SetIdlingKittiesGroup(GameObject newGroup)
    {
        idlingKittiesGroup = newGroup;
    }

    public void LerpToProgress(int newLerpToProgress)
    {
        lerpFromProgress = curProgress;
        lerpToProgress = newLerpToProgress;
        lerpToTime = MissionUpdateTime;
    }

    public void LerpToComplete()
    {
        LerpToProgress(targetProgress);
    }
}
