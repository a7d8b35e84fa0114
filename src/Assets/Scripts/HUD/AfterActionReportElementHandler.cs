/*
 * Animates the after-action report: Start shows a first-run tip once and a random tip afterwards,
 * and each Update fills two sliders toward 1 while counting their labels up toward totals given by
 * SetTargetK and SetTargetGK. Time comes from realtimeSinceStartup, so the animation is unaffected
 * by Time.timeScale. The K bar starts after a short delay and the GK bar starts later on a
 * separate countdown. A tick sound plays whenever the shown integer rises. When a bar passes full,
 * KittyCelebration is broadcast to the group set through SetIdlingKittiesGroup.
 */
using UnityEngine;

public class AfterActionReportElementHandler : MonoBehaviour
{
    // the length of time, in seconds, the sliders take to move from 0 to 1
    public const float EarningsSliderTime = 1.0f;
    // the amount of time to wait before the slider actually starts moving after this happens
    public const float EarningsSliderInitialDelay = 0.1f;
    // the amount of time to wait after k has finished "counting up" to start counting GK
    public const float EarningsSliderPostKDelay = 0.5f;
    // the total amount of time it will take for the slider-counting process to complete
    public const float EarningsSlidersTotalDelay = 2.6f;

    public UILabel tipLabel;
    public UILabel KEarnedLabel;
    public UISlider KEarnedBar;
    public UILabel GKEarnedLabel;
    public UISlider GKEarnedBar;

    GameObject idlingKittiesGroup;

    public AudioClip soundPerTick;


    /// <summary>
    /// Seconds left before the K bar begins to move; it counts down in Update and is pinned to 0
    /// once the bar is filling.
    /// </summary>
    float timeToKLerp = EarningsSliderInitialDelay;
    /// <summary>
    /// The GK bar waits 2.6 - 1.0 = 1.6 s: the K bar runs from 0.1 s to 1.1 s, then
    /// EarningsSliderPostKDelay adds 0.5 s, and the GK bar finishes at 2.6 s.
    /// </summary>
    float timeToGKLerp = EarningsSlidersTotalDelay - EarningsSliderTime;

    /// <summary>
    /// Zero means no frame has been timed yet, so the first Update measures a delta of 0.
    /// </summary>
    float lastRealTime = 0f;

    /// <summary>
    /// Both totals stay 0 until SetTargetK or SetTargetGK is called, so the labels count up to 0.
    /// </summary>
    int targetKTotal = 0;
    int targetGKTotal = 0;

    string firstTimeSmokeyTip = "    After this screen closes, tap the [00FF00]RUN[-] " +
        "button when you're ready to save more kitties.";
    /// <summary>
    /// There are twelve entries, and the super booster tip appears three times, so a random pick
    /// lands on it one time in four.
    /// </summary>
    string[] smokeyTips = 
    {
        "    At the max level of [00FF00]MID-AIR CHARGE[-], you can just about fly over obstacles.",
        "    The higher your rank in [00FF00]OUTRUN THE FIRE[-], the faster you can recover from a bad fall.",
        "    [00FF00]FIRE PROOFING[-] matters more at lower HAZARDs. [00FF00]OUTRUN THE FIRE[-] matters more at higher HAZARDs.",
        "    With [00FF00]CHARGE JUMP[-], you can interrupt charges. Useful, if you were about to hit something.",
        "    Unlocking the first rank of each [00FF00]POWERUP[-] will help substantially in higher HAZARDs.",
        "    [00FF00]CATNIP[-] lets you ignore kitty collecting, and just focus on timing your jumps.",
        "    The [00FF00]FIRST AID KIT[-] will often be more useful than [00FF00]FIRE PROOFING[-].",
        "    [00FF00]KITTY'S BLESSING[-] is the single most awesome powerup in the game. " +
            "It comes with sweet tunes!",
        "    Having trouble passing a HAZARD? Try a [00FF00]SUPER BOOSTER[-] to get you " +
            "over the hurdle.",
        "    Having trouble passing a HAZARD? Try a [00FF00]SUPER BOOSTER[-] to get you " +
            "over the hurdle.",
        "    Having trouble passing a HAZARD? Try a [00FF00]SUPER BOOSTER[-] to get you " +
            "over the hurdle.",
		"    We tried tightening the graphics on HAZARD 3, but the wrench heated up and burned the poor kitty's paws."
    };

    // Use this for initialization
    void Start()
    {
        bool isFirstTipActive = false;
        // If the flag is missing or 0, the first-run tip is shown and the flag is set to 1, so
        // later reports get random tips.
        if (!PlayerPrefs.HasKey("FirstTimeSmokeyTipShown") 
            || PlayerPrefs.GetInt("FirstTimeSmokeyTipShown") == 0)
        {
            isFirstTipActive = true;
            PlayerPrefs.SetInt("FirstTimeSmokeyTipShown", 1);
        }

        if (!isFirstTipActive)
        {
            // The int overload of Random.Range excludes its upper bound, so any index from 0 to
            // Length - 1 can be chosen.
            int tipIndex = Random.Range(0, smokeyTips.Length);
            tipLabel.text = smokeyTips[tipIndex];
        }
        else
        {
            tipLabel.text = firstTimeSmokeyTip;
        }
    }

    // Update is called once per frame
    void Update()
    {
        if (lastRealTime == 0f)
        {
            lastRealTime = Time.realtimeSinceStartup;
        }
        float timeThisFrame = Time.realtimeSinceStartup - lastRealTime;
        lastRealTime = Time.realtimeSinceStartup;
        // The frame's share of a full fill: a 0.016 s frame advances the slider by 0.016 when
        // EarningsSliderTime is 1.0.
        float percentThisFrame = timeThisFrame / EarningsSliderTime;

        timeToKLerp -= timeThisFrame;
        if (timeToKLerp <= 0f && KEarnedBar.sliderValue < 1.0f)
        {
            timeToKLerp = 0f;

            // Values are truncated before and after the step, so the tick plays only when the
            // whole number changes. For example, with a target of 50, going from 0.30 to 0.33
            // moves the count from 15 to 16 and plays one tick. Small totals therefore give few
            // ticks.
            int oldVal = (int)(targetKTotal * KEarnedBar.sliderValue);
            KEarnedBar.sliderValue += percentThisFrame;
            int newVal = (int)(targetKTotal * KEarnedBar.sliderValue);

            if (soundPerTick != null &&  newVal > oldVal)
            {
                AudioSourceEx.PlayClipAtPoint(soundPerTick, gameObject.transform.position);
            }

            KEarnedLabel.text = newVal + StoreScreenHandler.kSymbol;

            // if they've finished counting K, start counting GK
            if (KEarnedBar.sliderValue > 1.0f)
            {
                KEarnedBar.sliderValue = 1.0f;

                // throw a little party for those little scamps
                idlingKittiesGroup.BroadcastMessage("KittyCelebration", SendMessageOptions.DontRequireReceiver);
            }
        }

        // Same counting as the K bar, but on its own countdown, so the GK bar starts 1.6 s after
        // the screen begins updating.
        timeToGKLerp -= timeThisFrame;
        if (timeToGKLerp <= 0f && GKEarnedBar.sliderValue < 1.0f)
        {
            timeToGKLerp = 0f;

            int oldVal = (int)(targetGKTotal * GKEarnedBar.sliderValue);
            GKEarnedBar.sliderValue += percentThisFrame;
            int newVal = (int)(targetGKTotal * GKEarnedBar.sliderValue);

            if (soundPerTick != null && newVal > oldVal)
            {
                AudioSourceEx.PlayClipAtPoint(soundPerTick, gameObject.transform.position);
            }

            GKEarnedLabel.text = newVal + StoreScreenHandler.GKSymbol;

            // if they've finally finished, really throw a party for 'em!!!
            if (GKEarnedBar.sliderValue > 1.0f)
            {
                GKEarnedBar.sliderValue = 1.0f;

                // throw a little party for those little scamps
                idlingKittiesGroup.BroadcastMessage("KittyCelebration", SendMessageOptions.DontRequireReceiver);
            }
        }
    }

    /// <summary>
    /// This group receives the KittyCelebration broadcast when each bar fills.
    /// </summary>
    public void SetIdlingKittiesGroup(GameObject newGroup)
    {
        idlingKittiesGroup = newGroup;
    }

    /// <summary>
    /// Sets the bar and label to 0. The label shows a bare "0" without the K symbol until the first
    /// counting frame rewrites it.
    /// </summary>
    public void SetTargetK(int newKVal)
    {
        targetKTotal = newKVal;
        KEarnedBar.sliderValue = 0f;
        KEarnedLabel.text = 0 + "";
    }

    public void SetTargetGK(int newGKVal)
    {
        targetGKTotal = newGKVal;
        GKEarnedBar.sliderValue = 0f;
        GKEarnedLabel.text = 0 + "";
    }
}
