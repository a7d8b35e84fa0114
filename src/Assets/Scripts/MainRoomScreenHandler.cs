/*
 * Builds and tears down the main room screen's pieces: click buttons, a text window, an
 * end-of-level window, an after-action report, a leaderboard element, three mission rows and the
 * two currency labels. Each piece comes from a prefab, is parented under mainScreenPanel and is
 * held in one private field; each Show method destroys the current instance first, so at most one
 * of each exists, and each Destroy method clears its field. Buttons are pointed at a caller-given
 * object and message name; window setters return false when their window is not showing. Mission
 * rows read MissionManager and animate through MissionProgressElementHandler.
 */
using UnityEngine;

public class MainRoomScreenHandler : MonoBehaviour
{
    /// <summary>
    /// Prefabs used by the Show methods; each must carry the component its Show method reads
    /// (UIButtonDelayedMessage on button prefabs, the matching handler on element prefabs), or the
    /// access right after GetComponent throws.
    /// </summary>
    public GameObject continueButtonPrefab;
    public GameObject tweetScoreButtonPrefab;
    public GameObject tweetScoreRewardedButtonPrefab;
    public GameObject goToStoreButtonPrefab;
    public GameObject tutorialButtonPrefab;
    public GameObject skipStoreButtonPrefab;
    public GameObject leaderboardButtonPrefab;
    public GameObject leaderboardElementPrefab;
    public GameObject textWindowElementPrefab;
    public GameObject endOfLevelWindowElementPrefab;
    public GameObject afterActionReportElementPrefab;
    public GameObject missionProgressElementPrefab;
    public UIPanel mainScreenPanel;
    public UILabel mainRoomScreenKLabel;
    public UILabel mainRoomScreenGKLabel;
    /// <summary>
    /// Passed to the after-action report and every mission row; a mission row broadcasts
    /// KittyCelebration to it when its mission completes.
    /// </summary>
    public GameObject mainRoomIldingKittiesGroup;

    /// <summary>
    /// Live button instances; null means not shown. Show methods replace them and Destroy methods
    /// null them.
    /// </summary>
    private GameObject continueButtonObj;
    private GameObject tweetScoreButtonObj;
    private GameObject goToStoreButtonObj;
    private GameObject tutorialButtonObj;
    private GameObject skipStoreButtonObj;
    private GameObject leaderboardButtonObj;
    /// <summary>
    /// Windows are tracked by their handler components, and their GameObject is reached through
    /// .gameObject when destroyed.
    /// </summary>
    private LeaderboardElementHandler leaderboardComp;
    private TextWindowElementHandler textWindowComp;
    private EndOfLevelWindowElementHandler endOfLevelWindowComp;
    private AfterActionReportElementHandler afterActionReportComp;

    /// <summary>
    /// Local positions under mainScreenPanel for the three mission rows, sharing x 2063 and
    /// stepping down in y. Because the fields are public and serialized, values set in the
    /// Inspector override these defaults.
    /// </summary>
    public Vector3 missionProgress1Position = new Vector3(2063f,-513f,0f);
    public Vector3 missionProgress2Position = new Vector3(2063f, -1466f,0f);
    public Vector3 missionProgress3Position = new Vector3(2063f, -2437f, 0f);
    private MissionProgressElementHandler missionProgress1Comp;
    private MissionProgressElementHandler missionProgress2Comp;
    private MissionProgressElementHandler missionProgress3Comp;

    public void OnSpawned()
    {
        
    }

    public void OnDespawned()
    {

    }

    /// <summary>
    /// Empties the screen: the continue, store, tutorial and skip-store buttons, the text window,
    /// the leaderboard element with its button and all three mission rows are destroyed, then the
    /// currency labels are blanked. The tweet-score button, end-of-level window and after-action
    /// report are left in place and need their own Destroy calls.
    /// </summary>
    public void ResetScreen()
    {
        DestroyContinueButton();
        DestroyGoToStoreButton();
        DestroyTutorialButton();
        DestroySkipStoreButton();
        DestroyTextWindowElement();
        DestroyLeaderboardElement();
        DestroyFirstMissionElement();
        DestroySecondMissionElement();
        DestroyThirdMissionElement();
        // Labels stay blank until UpdateCurrency is called again.
        ClearCurrency();
    }

    public void UpdateCurrency()
    {
        // Reads ScoreManager's totals at call time, so it must be called again after credits
        // change; the golden value is wrapped between GKFontHeader and the closing [-].
        mainRoomScreenKLabel.text = ScoreManager.Singleton.CurKittyCredit + StoreScreenHandler.kSymbol;
        mainRoomScreenGKLabel.text = StoreScreenHandler.GKFontHeader + ScoreManager.Singleton.CurGoldenKittyCredit + StoreScreenHandler.GKSymbol + "[-]";
    }

    public void ClearCurrency()
    {
        mainRoomScreenKLabel.text = string.Empty;
        mainRoomScreenGKLabel.text = string.Empty;
    }

    public void ShowContinueButton(GameObject clickHandler, string clickMessage)
    {
        // Removing the old button first keeps one continue button alive and stops a stale one from
        // still carrying an old target.
        DestroyContinueButton();

        continueButtonObj = Instantiate(continueButtonPrefab) as GameObject;
        // A fresh instance has no parent, so its local values are the prefab's own and its world
        // rotation equals its local rotation.
        Vector3 prevPosition = continueButtonObj.transform.localPosition;
        Vector3 prevScale = continueButtonObj.transform.localScale;
        Quaternion prevRotation = continueButtonObj.transform.rotation;

        // Assigning transform.parent keeps the world pose and rewrites the local values, so the
        // saved prefab values are written back to lay the button out relative to the panel.
        continueButtonObj.transform.parent = mainScreenPanel.transform;
        continueButtonObj.transform.localPosition = prevPosition;
        continueButtonObj.transform.localScale = prevScale;
        continueButtonObj.transform.localRotation = prevRotation;

        // The button's UIButtonDelayedMessage is aimed at clickHandler with clickMessage as the
        // method name, so the name must match a method on that object.
        UIButtonDelayedMessage buttonMessage = continueButtonObj.GetComponent<UIButtonDelayedMessage>();
        buttonMessage.target = clickHandler;
        buttonMessage.functionName = clickMessage;
    }

    public void DestroyContinueButton()
    {
        if (continueButtonObj != null)
        {
            Destroy(continueButtonObj);
            continueButtonObj = null;
        }
    }

    public void ShowTweetScoreButton(GameObject clickHandler, string clickMessage)
    {
        DestroyTweetScoreButton();

        // The rewarded-tweet prefab is chosen when GameStateManager says a rewarded tweet is due;
        // both prefabs then get the same layout and wiring.
        if(GameStateManager.Singleton.IsTimeForRewardedTweet)
        {
            tweetScoreButtonObj = Instantiate(tweetScoreRewardedButtonPrefab) as GameObject;
        }
        else
        {
            tweetScoreButtonObj = Instantiate(tweetScoreButtonPrefab) as GameObject;
        }
        
        Vector3 prevPosition = tweetScoreButtonObj.transform.localPosition;
        Vector3 prevScale = tweetScoreButtonObj.transform.localScale;
        Quaternion prevRotation = tweetScoreButtonObj.transform.rotation;
        tweetScoreButtonObj.transform.parent = mainScreenPanel.transform;
        tweetScoreButtonObj.transform.localPosition = prevPosition;
        tweetScoreButtonObj.transform.localScale = prevScale;
        tweetScoreButtonObj.transform.localRotation = prevRotation;

        UIButtonDelayedMessage buttonMessage = tweetScoreButtonObj.GetComponent<UIButtonDelayedMessage>();
        buttonMessage.target = clickHandler;
        buttonMessage.functionName = clickMessage;
    }

    public bool IsTweetScoreButtonShown()
    {
        // Unity's overloaded null test also treats an already destroyed object as null.
        if(tweetScoreButtonObj != null)
        {
            return true;
        }

        return false;
    }

    public void DestroyTweetScoreButton()
    {
        if (tweetScoreButtonObj != null)
        {
            // Destroy only takes effect later in the frame, so the field is cleared at once and
            // the next Show or IsTweetScoreButtonShown call sees no button.
            Destroy(tweetScoreButtonObj);
            tweetScoreButtonObj = null;
        }
    }

    public void ShowGoToStoreButton(GameObject clickHandler, string clickMessage)
    {
        // Same create, reparent, restore and wire steps as the continue button, for the store
        // button.
        DestroyGoToStoreButton();

        goToStoreButtonObj = Instantiate(goToStoreButtonPrefab) as GameObject;
        Vector3 prevPosition = goToStoreButtonObj.transform.localPosition;
        Vector3 prevScale = goToStoreButtonObj.transform.localScale;
        Quaternion prevRotation = goToStoreButtonObj.transform.rotation;
        goToStoreButtonObj.transform.parent = mainScreenPanel.transform;
        goToStoreButtonObj.transform.localPosition = prevPosition;
        goToStoreButtonObj.transform.localScale = prevScale;
        goToStoreButtonObj.transform.localRotation = prevRotation;

        UIButtonDelayedMessage buttonMessage = goToStoreButtonObj.GetComponent<UIButtonDelayedMessage>();
        buttonMessage.target = clickHandler;
        buttonMessage.functionName = clickMessage;
    }

    public void DestroyGoToStoreButton()
    {
        if (goToStoreButtonObj != null)
        {
            Destroy(goToStoreButtonObj);
            goToStoreButtonObj = null;
        }
    }

    public void ShowTutorialButton(GameObject clickHandler, string clickMessage)
    {
        // Same steps again for the tutorial button; its old instance is removed first.
        DestroyTutorialButton();

        tutorialButtonObj = Instantiate(tutorialButtonPrefab) as GameObject;
        Vector3 prevPosition = tutorialButtonObj.transform.localPosition;
        Vector3 prevScale = tutorialButtonObj.transform.localScale;
        Quaternion prevRotation = tutorialButtonObj.transform.rotation;
        tutorialButtonObj.transform.parent = mainScreenPanel.transform;
        tutorialButtonObj.transform.localPosition = prevPosition;
        tutorialButtonObj.transform.localScale = prevScale;
        tutorialButtonObj.transform.localRotation = prevRotation;

        UIButtonDelayedMessage buttonMessage = tutorialButtonObj.GetComponent<UIButtonDelayedMessage>();
        buttonMessage.target = clickHandler;
        buttonMessage.functionName = clickMessage;
    }

    public void DestroyTutorialButton()
    {
        if (tutorialButtonObj != null)
        {
            Destroy(tutorialButtonObj);
            tutorialButtonObj = null;
        }
    }

    public void ShowSkipStoreButton(GameObject clickHandler, string clickMessage)
    {
        // Same steps for the skip-store button, which ResetScreen also removes.
        DestroySkipStoreButton();

        skipStoreButtonObj = Instantiate(skipStoreButtonPrefab) as GameObject;
        Vector3 prevPosition = skipStoreButtonObj.transform.localPosition;
        Vector3 prevScale = skipStoreButtonObj.transform.localScale;
        Quaternion prevRotation = skipStoreButtonObj.transform.rotation;
        skipStoreButtonObj.transform.parent = mainScreenPanel.transform;
        skipStoreButtonObj.transform.localPosition = prevPosition;
        skipStoreButtonObj.transform.localScale = prevScale;
        skipStoreButtonObj.transform.localRotation = prevRotation;
        
        UIButtonDelayedMessage buttonMessage = skipStoreButtonObj.GetComponent<UIButtonDelayedMessage>();
        buttonMessage.target = clickHandler;
        buttonMessage.functionName = clickMessage;
    }

    public void DestroySkipStoreButton()
    {
        if (skipStoreButtonObj != null)
        {
            Destroy(skipStoreButtonObj);
            skipStoreButtonObj = null;
        }
    }

    public void ShowTextWindowElement(string text)
    {
        // Any window already shown is destroyed first, so the text always goes into a fresh
        // window.
        DestroyTextWindowElement();

        GameObject obj = null;
        Vector3 origPos = Vector3.zero;
        Vector3 origScl = Vector3.zero;
        Quaternion origRot = Quaternion.identity;

        obj = Instantiate(textWindowElementPrefab) as GameObject;
        // The handler component is kept instead of the GameObject, since later updates go through
        // its SetText and SetDotDotDot.
        textWindowComp = obj.GetComponent<TextWindowElementHandler>();

        origPos = textWindowComp.gameObject.transform.localPosition;
        origScl = textWindowComp.gameObject.transform.localScale;
        origRot = textWindowComp.gameObject.transform.rotation;

        textWindowComp.gameObject.transform.parent = mainScreenPanel.transform;
        textWindowComp.gameObject.transform.localPosition = origPos;
        textWindowComp.gameObject.transform.localScale = origScl;
        textWindowComp.gameObject.transform.localRotation = origRot;

        textWindowComp.SetText(text);
    }

    /// <summary>
    /// Does nothing and returns false when no text window exists, letting callers tell whether the
    /// text landed.
    /// </summary>
    public bool UpdateTextWindowElement(string newText)
    {
        if(textWindowComp != null)
        {
            textWindowComp.SetText(newText);
            return true;
        }
        
        return false;
    }

    /// <summary>
    /// Toggles the window's dot-dot-dot; false means no window was showing.
    /// </summary>
    public bool SetTextWindowElementDotDotDot(bool newVal)
    {
        if (textWindowComp != null)
        {
            textWindowComp.SetDotDotDot(newVal);
            return true;
        }

        return false;
    }

    public void DestroyTextWindowElement()
    {
        if (textWindowComp != null)
        {
            Destroy(textWindowComp.gameObject);
            textWindowComp = null;
        }
    }

    /// <summary>
    /// Every parameter has a default, so a bare call shows a window with empty title and
    /// description and zero bonus and earnings.
    /// </summary>
    public void ShowEndOfLevelWindowElement(string title = "", string desc = "", int hazardBonus = 0, int kEarned = 0, int GKEarned = 0)
    {
        DestroyEndOfLevelWindowElement();

        GameObject obj = null;
        Vector3 origPos = Vector3.zero;
        Vector3 origScl = Vector3.zero;
        Quaternion origRot = Quaternion.identity;

        obj = Instantiate(endOfLevelWindowElementPrefab) as GameObject;
        endOfLevelWindowComp = obj.GetComponent<EndOfLevelWindowElementHandler>();

        origPos = endOfLevelWindowComp.gameObject.transform.localPosition;
        origScl = endOfLevelWindowComp.gameObject.transform.localScale;
        origRot = endOfLevelWindowComp.gameObject.transform.rotation;

        endOfLevelWindowComp.gameObject.transform.parent = mainScreenPanel.transform;
        endOfLevelWindowComp.gameObject.transform.localPosition = origPos;
        endOfLevelWindowComp.gameObject.transform.localScale = origScl;
        endOfLevelWindowComp.gameObject.transform.localRotation = origRot;

        // These setters run right after creation, so they find the window and return true here.
        SetEndOfLevelWindowElementTitle(title);
        SetEndOfLevelWindowElementDesc(desc);
        SetEndOfLevelWindowElementScore(hazardBonus, kEarned, GKEarned);
    }

    public bool SetEndOfLevelWindowElementTitle(string newText)
    {
        if (endOfLevelWindowComp != null)
        {
            endOfLevelWindowComp.SetTitle(newText);
            return true;
        }

        return false;
    }

    public bool SetEndOfLevelWindowElementDesc(string newText)
    {
        if (endOfLevelWindowComp != null)
        {
            endOfLevelWindowComp.SetDesc(newText);
            return true;
        }

        return false;
    }

    public bool SetEndOfLevelWindowElementScore(int hazardBonus, int kEarned, int GKEarned)
    {
        if (endOfLevelWindowComp != null)
        {
            endOfLevelWindowComp.SetScore(hazardBonus, kEarned, GKEarned);
            return true;
        }

        return false;
    }

    /// <summary>
    /// Forwards to the window's SetDescDotDotDot; returns false when no end-of-level window is
    /// showing.
    /// </summary>
    public bool SetEndOfLevelWindowElementDotDotDot(bool newVal)
    {
        if (endOfLevelWindowComp != null)
        {
            endOfLevelWindowComp.SetDescDotDotDot(newVal);
            return true;
        }

        return false;
    }

    public void DestroyEndOfLevelWindowElement()
    {
        if (endOfLevelWindowComp != null)
        {
            Destroy(endOfLevelWindowComp.gameObject);
            endOfLevelWindowComp = null;
        }
    }

    /// <summary>
    /// Fills the report from ScoreManager's last-run earnings, so those must already be recorded
    /// when this runs.
    /// </summary>
    public void ShowAfterActionReportElement()
    {
        DestroyAfterActionReportElement();

        GameObject obj = null;
        Vector3 origPos = Vector3.zero;
        Vector3 origScl = Vector3.zero;
        Quaternion origRot = Quaternion.identity;

        obj = Instantiate(afterActionReportElementPrefab) as GameObject;
        afterActionReportComp = obj.GetComponent<AfterActionReportElementHandler>();

        origPos = afterActionReportComp.gameObject.transform.localPosition;
        origScl = afterActionReportComp.gameObject.transform.localScale;
        origRot = afterActionReportComp.gameObject.transform.rotation;

        afterActionReportComp.gameObject.transform.parent = mainScreenPanel.transform;
        afterActionReportComp.gameObject.transform.localPosition = origPos;
        afterActionReportComp.gameObject.transform.localScale = origScl;
        afterActionReportComp.gameObject.transform.localRotation = origRot;

        // The report gets the same idling kitties group as the mission rows.
        afterActionReportComp.SetIdlingKittiesGroup(mainRoomIldingKittiesGroup);
        afterActionReportComp.SetTargetK(ScoreManager.Singleton.KittyCreditEarnedLastRun);
        afterActionReportComp.SetTargetGK(ScoreManager.Singleton.GoldenKittyCreditEarnedLastRun);
    }

    public void DestroyAfterActionReportElement()
    {
        if (afterActionReportComp != null)
        {
            Destroy(afterActionReportComp.gameObject);
            afterActionReportComp = null;
        }
    }

    public void ShowLeaderboardElement(int finalScore, int personalHighScore)
    {
        DestroyLeaderboardElement();

        GameObject obj = null;
        Vector3 origPos = Vector3.zero;
        Vector3 origScl = Vector3.zero;
        Quaternion origRot = Quaternion.identity;

        obj = Instantiate(leaderboardElementPrefab) as GameObject;
        leaderboardComp = obj.GetComponent<LeaderboardElementHandler>();

        origPos = leaderboardComp.gameObject.transform.localPosition;
        origScl = leaderboardComp.gameObject.transform.localScale;
        origRot = leaderboardComp.gameObject.transform.rotation;

        leaderboardComp.gameObject.transform.parent = mainScreenPanel.transform;
        leaderboardComp.gameObject.transform.localPosition = origPos;
        leaderboardComp.gameObject.transform.localScale = origScl;
        leaderboardComp.gameObject.transform.localRotation = origRot;

        leaderboardComp.SetFinalScore(finalScore);
        leaderboardComp.SetPersonalHighScore(personalHighScore);

        // The celebration turns on only when this run's score equals the personal best, e.g. final
        // 1200 with best 1200; 900 against a best of 1200 turns it off.
        if ( finalScore == personalHighScore )
        {
            leaderboardComp.SetHighScoreCelebration(true);
        }
        else
        {
            leaderboardComp.SetHighScoreCelebration(false);
        }
    }

    public void DestroyLeaderboardElement()
    {
        // The leaderboard button goes together with the element, so DestroyLeaderboardElement, and
        // ResetScreen through it, also clears the button.
        DestroyLeaderboardButton();

        if (leaderboardComp != null)
        {
            Destroy(leaderboardComp.gameObject);
            leaderboardComp = null;
        }
    }

    public void ShowLeaderboardButton(GameObject clickHandler, string clickMessage)
    {
        DestroyLeaderboardButton();

        leaderboardButtonObj = Instantiate(leaderboardButtonPrefab) as GameObject;
        Vector3 prevPosition = leaderboardButtonObj.transform.localPosition;
        Vector3 prevScale = leaderboardButtonObj.transform.localScale;
        Quaternion prevRotation = leaderboardButtonObj.transform.rotation;
        leaderboardButtonObj.transform.parent = mainScreenPanel.transform;
        leaderboardButtonObj.transform.localPosition = prevPosition;
        leaderboardButtonObj.transform.localScale = prevScale;
        leaderboardButtonObj.transform.localRotation = prevRotation;

        UIButtonDelayedMessage buttonMessage = leaderboardButtonObj.GetComponent<UIButtonDelayedMessage>();
        buttonMessage.target = clickHandler;
        buttonMessage.functionName = clickMessage;
    }

    /// <summary>
    /// Takes no arguments, so it can be named as a click message; it only asks ScoreManager to show
    /// the leaderboard.
    /// </summary>
    public void ShowLeaderboardButtonClicked()
    {
        ScoreManager.Singleton.ShowLeaderboard();
    }

    public void DestroyLeaderboardButton()
    {
        if (leaderboardButtonObj != null)
        {
            Destroy(leaderboardButtonObj);
            leaderboardButtonObj = null;
        }
    }

    public void ShowFirstMissionElement()
    {
        DestroyFirstMissionElement();

        GameObject obj = null;
        Vector3 origScl = Vector3.zero;
        Quaternion origRot = Quaternion.identity;

        string name = string.Empty;
        string desc = string.Empty;
        int curProg = 0;
        int targProg = 0;
        MissionManager.RewardType rewardType;
        int rewardAmount;
        // MissionManager fills all row data through out parameters in one call; the locals'
        // starting values are overwritten.
        MissionManager.Singleton.GetFirstMission(out name, out desc, out curProg, out targProg, out rewardType, out rewardAmount);

        obj = Instantiate(missionProgressElementPrefab) as GameObject;
        missionProgress1Comp = obj.GetComponent<MissionProgressElementHandler>();

        origScl = missionProgress1Comp.gameObject.transform.localScale;
        origRot = missionProgress1Comp.gameObject.transform.rotation;

        missionProgress1Comp.gameObject.transform.parent = mainScreenPanel.transform;
        missionProgress1Comp.gameObject.transform.localScale = origScl;
        missionProgress1Comp.gameObject.transform.localRotation = origRot;
        // Unlike the other elements, the prefab's own position is dropped and the row is placed at
        // missionProgress1Position; scale and rotation are still restored after reparenting.
        missionProgress1Comp.gameObject.transform.localPosition = missionProgress1Position;

        missionProgress1Comp.SetName(name);
        missionProgress1Comp.SetDesc(desc);
        // SetProgress must run here so the row knows its current and target counts before any
        // LerpToProgress or LerpToComplete call.
        missionProgress1Comp.SetProgress(curProg, targProg);
        missionProgress1Comp.SetReward(rewardType, rewardAmount);
        missionProgress1Comp.SetIdlingKittiesGroup(mainRoomIldingKittiesGroup);
    }

    /// <summary>
    /// ShowFirstMissionElement must have run first, since the row is used without a null check.
    /// When MissionManager reports the first mission complete, the row animates to its target and
    /// true is returned.
    /// </summary>
    public bool UpdateFirstMissionElement()
    {
        bool complete = MissionManager.Singleton.UpdateFirstMission();
        if(complete)
        {
            missionProgress1Comp.LerpToComplete();
            return true;
        }
        else
        {
            int newProgress = MissionManager.Singleton.GetFirstMissionProgress();
            // Progress of zero starts no animation and the row stays as shown. Example: progress 4
            // animates from the row's current count to 4 over MissionUpdateTime and returns false.
            if (newProgress > 0)
            {
                missionProgress1Comp.LerpToProgress(newProgress);
            }

            return false;
        }
    }

    public void DestroyFirstMissionElement()
    {
        if (missionProgress1Comp != null)
        {
            Destroy(missionProgress1Comp.gameObject);
            missionProgress1Comp = null;
        }
    }

    /// <summary>
    /// Same build as the first row, but reads the second mission and sits at
    /// missionProgress2Position.
    /// </summary>
    public void ShowSecondMissionElement()
    {
        DestroySecondMissionElement();

        GameObject obj = null;
        Vector3 origScl = Vector3.zero;
        Quaternion origRot = Quaternion.identity;

        string name = string.Empty;
        string desc = string.Empty;
        int curProg = 0;
        int targProg = 0;
        MissionManager.RewardType rewardType;
        int rewardAmount;
        MissionManager.Singleton.GetSecondMission(out name, out desc, out curProg, out targProg, out rewardType, out rewardAmount);

        obj = Instantiate(missionProgressElementPrefab) as GameObject;
        missionProgress2Comp = obj.GetComponent<MissionProgressElementHandler>();

        origScl = missionProgress2Comp.gameObject.transform.localScale;
        origRot = missionProgress2Comp.gameObject.transform.rotation;

        missionProgress2Comp.gameObject.transform.parent = mainScreenPanel.transform;
        missionProgress2Comp.gameObject.transform.localScale = origScl;
        missionProgress2Comp.gameObject.transform.localRotation = origRot;
        missionProgress2Comp.gameObject.transform.localPosition = missionProgress2Position;

        missionProgress2Comp.SetName(name);
        missionProgress2Comp.SetDesc(desc);
        missionProgress2Comp.SetProgress(curProg, targProg);
        missionProgress2Comp.SetReward(rewardType, rewardAmount);
        missionProgress2Comp.SetIdlingKittiesGroup(mainRoomIldingKittiesGroup);
    }

    /// <summary>
    /// Same contract as UpdateFirstMissionElement for the second row: true only on completion, and
    /// ShowSecondMissionElement must have run.
    /// </summary>
    public bool UpdateSecondMissionElement()
    {
        bool complete = MissionManager.Singleton.UpdateSecondMission();
        if (complete)
        {
            missionProgress2Comp.LerpToComplete();
            return true;
        }
        else
        {
            int newProgress = MissionManager.Singleton.GetSecondMissionProgress();
            if (newProgress > 0)
            {
                missionProgress2Comp.LerpToProgress(newProgress);
            }

            return false;
        }
    }

    public void DestroySecondMissionElement()
    {
        if (missionProgress2Comp != null)
        {
            Destroy(missionProgress2Comp.gameObject);
            missionProgress2Comp = null;
        }
    }

    /// <summary>
    /// Same build for the third mission, placed at missionProgress3Position, the lowest of the
    /// three rows by default.
    /// </summary>
    public void ShowThirdMissionElement()
    {
        DestroyThirdMissionElement();

        GameObject obj = null;
        Vector3 origScl = Vector3.zero;
        Quaternion origRot = Quaternion.identity;

        string name = string.Empty;
        string desc = string.Empty;
        int curProg = 0;
        int targProg = 0;
        MissionManager.RewardType rewardType;
        int rewardAmount;
        MissionManager.Singleton.GetThirdMission(out name, out desc, out curProg, out targProg, out rewardType, out rewardAmount);

        obj = Instantiate(missionProgressElementPrefab) as GameObject;
        missionProgress3Comp = obj.GetComponent<MissionProgressElementHandler>();

        origScl = missionProgress3Comp.gameObject.transform.localScale;
        origRot = missionProgress3Comp.gameObject.transform.rotation;

        missionProgress3Comp.gameObject.transform.parent = mainScreenPanel.transform;
        missionProgress3Comp.gameObject.transform.localScale = origScl;
        missionProgress3Comp.gameObject.transform.localRotation = origRot;
        missionProgress3Comp.gameObject.transform.localPosition = missionProgress3Position;

        missionProgress3Comp.SetName(name);
        missionProgress3Comp.SetDesc(desc);
        missionProgress3Comp.SetProgress(curProg, targProg);
        missionProgress3Comp.SetReward(rewardType, rewardAmount);
        missionProgress3Comp.SetIdlingKittiesGroup(mainRoomIldingKittiesGroup);
    }

    /// <summary>
    /// Same contract for the third row; a zero progress value leaves the row unchanged.
    /// </summary>
    public bool UpdateThirdMissionElement()
    {
        bool complete = MissionManager.Singleton.UpdateThirdMission();
        if (complete)
        {
            missionProgress3Comp.LerpToComplete();
            return true;
        }
        else
        {
            int newProgress = MissionManager.Singleton.GetThirdMissionProgress();
            if (newProgress > 0)
            {
                missionProgress3Comp.LerpToProgress(newProgress);
            }

            return false;
        }
    }

    public void DestroyThirdMissionElement()
    {
        if (missionProgress3Comp != null)
        {
            Destroy(missionProgress3Comp.gameObject);
            missionProgress3Comp = null;
        }
    }
}
