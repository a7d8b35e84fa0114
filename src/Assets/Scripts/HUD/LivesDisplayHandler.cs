/*
 * Shows a "N LIVES" label. Optionally it drops the count from a start value to an end value after
 * 2 s of real time, playing a sound and sending a message to a target. It can also auto-hide after
 * a delay by playing screenTween in reverse, which sends postDisplayMessage to postDisplayTarget
 * when done. DisplayLivesReductionWithPause turns auto-hide off, so the caller must hide the
 * display with HideLives. Timing uses realtimeSinceStartup, so it works regardless of
 * Time.timeScale.
 */
using UnityEngine;

public class LivesDisplayHandler : MonoBehaviour
{
    public const float TimeUntilLivesReduction = 2.0f;

    public TweenPosition screenTween;
    public UILabel livesDisplayLabel;

    public AudioClip livesReductionSound;

    /// <summary>
    /// Zero disables auto-hide; a positive value is the delay in seconds, measured from the last
    /// Display call.
    /// </summary>
    float timeToAutoHide = 0f;

    bool hasDisplayedLivesReduction = false;
    float targetLivesTimer = 0f;
    float autoHideTimer = 0f;
    float lastRealTime = 0f;
    int startLives = -1;
    /// <summary>
    /// With endLives below 0, or equal to startLives, no reduction happens and postReductionTarget
    /// receives no message.
    /// </summary>
    int endLives = -1; // -1 indicates "no drama, just display" mode

    GameObject postReductionTarget;
    string postReductionMessage;
    GameObject postDisplayTarget;
    string postDisplayMessage;

    // Update is called once per frame
    void Update()
    {
        if (lastRealTime == 0f)
        {
            lastRealTime = Time.realtimeSinceStartup;
        }
        float timeThisFrame = Time.realtimeSinceStartup - lastRealTime;

        // The reduction fires at most once per Display call, because hasDisplayedLivesReduction is
        // set before the label changes.
        if (endLives >= 0 && startLives != endLives && false == hasDisplayedLivesReduction)
        {
            targetLivesTimer += timeThisFrame;
            // The comparison is strict, so the drop happens on the first frame after more than 2.0
            // s have passed.
            if (targetLivesTimer > TimeUntilLivesReduction)
            {
                hasDisplayedLivesReduction = true;
                SetDisplayedLives(endLives);

                if (null != livesReductionSound)
                {
                    AudioSourceEx.PlayClipAtPoint(livesReductionSound, gameObject.transform.position);
                }

                if (null != postReductionTarget)
                {
                    postReductionTarget.SendMessage(postReductionMessage, SendMessageOptions.DontRequireReceiver);
                }
            }
        }

        // Auto-hide runs on its own timer, in parallel with the reduction timer. With
        // timeToAutoHide at 3, the drop shows at about 2 s and the screen hides at about 3 s.
        if (timeToAutoHide > 0f)
        {
            autoHideTimer += timeThisFrame;
            if (autoHideTimer >= timeToAutoHide)
            {
                HideLives();
                // Clearing both values stops the display from hiding again until a new delay is
                // given.
                timeToAutoHide = 0f;
                autoHideTimer = 0f;
            }
        }

        // Updated after both timers, so the delta measured next frame covers exactly one frame.
        lastRealTime = Time.realtimeSinceStartup;
    }

    /// <summary>
    /// Leaves postDisplayTarget and postDisplayMessage as they were; HideLives(target, message)
    /// supplies new ones when the caller hides the display.
    /// </summary>
    public void DisplayLivesReductionWithPause(int newStartLives, int newEndLives,
        GameObject newPostReductionTarget, string newPostReductionMessage)
    {
        startLives = newStartLives;
        endLives = newEndLives;
        timeToAutoHide = 0f;

        SetDisplayedLives(startLives);

        postReductionTarget = newPostReductionTarget;
        postReductionMessage = newPostReductionMessage;

        hasDisplayedLivesReduction = false;
        targetLivesTimer = 0f;
        autoHideTimer = 0f;
    }

    /// <summary>
    /// Resets both timers and the reduction flag, so a new call restarts the sequence even if an
    /// earlier one was in progress.
    /// </summary>
    public void DisplayLivesReduction(int newStartLives, int newEndLives, float newTimeToAutoHide, 
        GameObject newPostReductionTarget, string newPostReductionMessage, 
        GameObject newPostDisplayTarget, string newPostDisplayMessage)
    {
        startLives = newStartLives;
        endLives = newEndLives;
        timeToAutoHide = newTimeToAutoHide;

        SetDisplayedLives(startLives);

        postReductionTarget = newPostReductionTarget;
        postReductionMessage = newPostReductionMessage;
        postDisplayTarget = newPostDisplayTarget;
        postDisplayMessage = newPostDisplayMessage;

        hasDisplayedLivesReduction = false;
        targetLivesTimer = 0f;
        autoHideTimer = 0f;
    }

    public void SetDisplayedLives(int livesCount)
    {
        livesDisplayLabel.text = string.Empty + livesCount + " LIVES";
    }

    public void HideLives(GameObject newPostDisplayTarget, string newPostDisplayMessage)
    {
        postDisplayTarget = newPostDisplayTarget;
        postDisplayMessage = newPostDisplayMessage;

        HideLives();
    }

    void HideLives()
    {
        // The receiver is set before Play(false) reverses the tween, so the finish message goes to
        // the current target.
        screenTween.eventReceiver = postDisplayTarget;
        screenTween.callWhenFinished = postDisplayMessage;
        screenTween.Play(false);
    }
}
