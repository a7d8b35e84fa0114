/*
 * Runs the continue prompt. It counts down from 10, stepping one digit per real-time second, and
 * shows a price of hazard level times 2 GK. When the countdown reaches 0, the continue is
 * cancelled. Confirming either hides the screen or, if GameStateManager refuses the continue,
 * freezes the countdown behind an "insufficient" message. Hiding shrinks both buttons and plays
 * the countdown tween in reverse, and that tween sends continueFinishedMessage to
 * continueFinishedTarget when it finishes. The Purchase* methods update the labels from in-app
 * purchase outcomes; only PurchaseSucceeded continues the game.
 */
using UnityEngine;

public class ContinueScreenHandler : MonoBehaviour
{
    public const float TimePerDigit = 1.0f;
    public const float TimeToHideContinueScreen = 0.2f;
    public const int GKCostPerLevelForContinue = 2;

    public GameObject confirmButtonObj;
    public GameObject cancelButtonObj;
    public UILabel continueCountdownLabel;
    public UILabel continueButtonLabel;
    public UILabel continuePriceLabel;
    public TweenPosition continueCountdownTween;

    public AudioClip continueStartSound;
    public AudioClip continueDigitSound;
    public AudioClip continueConfirmSound;

    // internal state
    int curCountdownDigit = 10;
    /// <summary>
    /// Accumulates seconds since the last digit. Starting at TimePerDigit makes the very first
    /// Update advance at once, from 10 to 9.
    /// </summary>
    float timeToNextDigit = TimePerDigit;
    float lastRealTime = 0f;
    /// <summary>
    /// Set by ConfirmContinue when the player can't continue, and it stops Update from advancing
    /// the countdown.
    /// </summary>
    bool countdownStoppedByPurchaseRequest = false;

    public GameObject continueFinishedTarget;
    public string continueFinishedMessage;

    // Use this for initialization
    void Start()
    {
        // Example: hazard level 3 gives a label of "6 GK".
        continuePriceLabel.text = (HazardManager.Singleton.CurHazardLevel * GKCostPerLevelForContinue) 
            + " " + "GK";

        AudioSourceEx.PlayClipAtPoint(continueStartSound, gameObject.transform.position);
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

        // don't advance the clock during a purchase try
        if (false == countdownStoppedByPurchaseRequest)
        {
            // time the seconds...
            timeToNextDigit += timeThisFrame;
            if (timeToNextDigit >= TimePerDigit)
            {
                AdvanceCountdown();
            }
        }
    }

    void AdvanceCountdown()
    {
        // Resetting to 0, rather than subtracting TimePerDigit, drops any overshoot from a long
        // frame.
        timeToNextDigit = 0f;

        curCountdownDigit--;
        // On reaching zero the screen starts hiding, but the label still updates to 0 and the
        // digit sound still plays.
        if (curCountdownDigit <= 0)
        {
            curCountdownDigit = 0;

            // handle the continue failing!
            CancelContinue();
        }

        continueCountdownLabel.text = "CONTINUE?" + '\n' + curCountdownDigit;

        AudioSourceEx.PlayClipAtPoint(continueDigitSound, gameObject.transform.position);
    }

    void HideContinueScreen(bool playContinueSound = false)
    {
        if (playContinueSound)
        {
            AudioSourceEx.PlayClipAtPoint(continueConfirmSound, gameObject.transform.position);
        }

        TweenScale tween;

        // hide the buttons
        tween = confirmButtonObj.AddComponent<TweenScale>();
        tween.delay = 0f;
        tween.duration = TimeToHideContinueScreen;
        tween.from = new Vector3(1f, 1f, 1f);
        tween.to = new Vector3(0f, 0f, 0f);
        tween.style = UITweener.Style.Once;
        tween.method = UITweener.Method.EaseInOut;
        tween = cancelButtonObj.AddComponent<TweenScale>();
        tween.delay = 0f;
        tween.duration = TimeToHideContinueScreen;
        tween.from = new Vector3(1f, 1f, 1f);
        tween.to = new Vector3(0f, 0f, 0f);
        tween.style = UITweener.Style.Once;
        tween.method = UITweener.Method.EaseInOut;

        // The receiver and message are assigned before Play(false) runs the tween backwards, so
        // the finish callback goes to the configured target.
        continueCountdownTween.eventReceiver = continueFinishedTarget;
        continueCountdownTween.callWhenFinished = continueFinishedMessage;
        continueCountdownTween.Play(false);
    }

    public void CancelContinue()
    {
        HideContinueScreen();
    }

    public void ConfirmContinue()
    {
        // While the countdown is frozen by a refused continue, further confirm presses are
        // ignored.
        if (countdownStoppedByPurchaseRequest)
        {
            return;
        }

        // only continue if they're allowed to afford it (free/too broke)
        if (false == GameStateManager.Singleton.PlayerWantsToContinue(false))
        {
            // stop the countdown and tell them they can't afford it
            countdownStoppedByPurchaseRequest = true;
            continueCountdownLabel.text = "INSUFFICIENT [FFE522]GK[-]\n";
        }
        else
        {
            HideContinueScreen(true);
        }
    }

    void GetContinuePurchaseDetails()
    {
        // Clears the price and asks IAPManager about the small GK bag, passing this object.
        continueCountdownLabel.text = "COUNTING [FFE522]GK[-]...\n";
        continuePriceLabel.text = string.Empty;
        IAPManager.Singleton.GetPurchaseInfo(IAPManager.IAPTypes.SmallGKBag, gameObject);
    }

    public void PurchaseInfoRetrieved(IAPManager.IAPInfo purchaseInfo)
    {
        continueCountdownLabel.text = "NOT ENOUGH [FFE522]GK[-]\n" + "BUY [FFE522]GK[-]?";
        continuePriceLabel.text = purchaseInfo.price;
    }

    public void PurchaseSucceeded(IAPManager.IAPTypes purchaseType)
    {
        // Calls PlayerWantsToContinue with true after a successful purchase, then hides the screen
        // with the confirm sound.
        GameStateManager.Singleton.PlayerWantsToContinue(true);
        HideContinueScreen(true);
    }

    public void PurchaseFailed(string reason)
    {
        // Failed and cancelled purchases show the same text and clear the price.
        continueCountdownLabel.text = "PURCHASE FAILED, TRY" + '\n' + " AGAIN?";
        continuePriceLabel.text = string.Empty;
    }

    public void PurchaseCancelled(string reason)
    {
        continueCountdownLabel.text = "PURCHASE FAILED, TRY" + '\n' + " AGAIN?";
        continuePriceLabel.text = string.Empty;
    }
}
