/*
 * Each move method plays the clip of the same name on playerAnimation; the two input triggers play
 * Jump and Slide. Nothing plays when no Animation is assigned. The two flags are plain stored
 * switches that this class never reads.
 */
using UnityEngine;

// Jones: each move the firehouse and the input buttons ask of her plays its animation.
public class SideScrollingRunnerPlayerAI : MonoBehaviour
{
    public Animation playerAnimation;

    /// <summary>
    /// Both flags start true and change only through their setters.
    /// </summary>
    private bool manualInputEnabled = true;
    public bool ManualInputEnabled
    {
        get { return manualInputEnabled; }
        set { manualInputEnabled = value; }
    }

    private bool sideScrollingCorrectionEnabled = true;
    public bool SideScrollingCorrectionEnabled
    {
        get { return sideScrollingCorrectionEnabled; }
        set { sideScrollingCorrectionEnabled = value; }
    }

    public void RunFromFirehouseMainRoomToChoiceHallway()
    {
        PlayAnimation("RunFromFirehouseMainRoomToChoiceHallway");
    }

    public void RescuedByKittiesAfterDeath()
    {
        PlayAnimation("RescuedByKittiesAfterDeath");
    }

    public void JumpToLookingAtScreen()
    {
        PlayAnimation("JumpToLookingAtScreen");
    }

    public void JumpFromLookingAtScreen()
    {
        PlayAnimation("JumpFromLookingAtScreen");
    }

    public void DiveIntoFirehouse()
    {
        PlayAnimation("DiveIntoFirehouse");
    }

    public void RunUpFirehouseStairs()
    {
        PlayAnimation("RunUpFirehouseStairs");
    }

    public void SlideDownFirehousePole()
    {
        PlayAnimation("SlideDownFirehousePole");
    }

    public void TriggerJump()
    {
        PlayAnimation("Jump");
    }

    public void TriggerSlide()
    {
        PlayAnimation("Slide");
    }

    private void PlayAnimation(string animationName)
    {
        if (playerAnimation != null)
        {
            // Playing by name stops the other clips on the same layer, so each move replaces the
            // one before it.
            playerAnimation.Play(animationName);
        }
    }
}
