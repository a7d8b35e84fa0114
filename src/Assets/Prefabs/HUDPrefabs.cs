/*
 * Builds the HUD and screen prefabs: the four handed to GUIManager, the run HUD, the continue
 * screen and the fade screen. Screen buttons and controls mostly report to their screen's root,
 * where its handler is added. The pause screen, the lives display and the continue countdown drop
 * in from above through one shared slide tween. Game finds these controls by their captions or
 * object names, so those strings are what Tap and Set commands type.
 */
using UnityEngine;

// The HUDs and screens laid over the game: GUIManager's four, the in-run HUD, the continue and fade screens.
public static class HUDPrefabs
{
    public static GameObject EmptyUI()
    {
        // An empty root with no components.
        return PrefabAsset.Create("Empty UI");
    }

    public static GameObject FirehouseMainRoomUI()
    {
        GameObject root = PrefabAsset.Create("Firehouse Main Room UI");
        // The main room HUD holds only the pause button.
        PauseButton(root);
        return root;
    }

    public static GameObject FirehouseShopUI()
    {
        GameObject root = PrefabAsset.Create("Firehouse Shop UI");
        PauseButton(root);
        // The pole buttons are built with no target and no function name.
        PrefabBuilder.Button(root, "UI Pole Button 1", "LEFT POLE", null, string.Empty);
        PrefabBuilder.Button(root, "UI Pole Button 2", "RIGHT POLE", null, string.Empty);
        return root;
    }

    static void PauseButton(GameObject root)
    {
        // No target is set, and PauseButtonHandler is added to the button's own object.
        UIButtonMessage button = PrefabBuilder.Button(root, "Pause Button", "MENU", null, "OpenPauseScreen");
        button.gameObject.AddComponent<PauseButtonHandler>();
    }

    public static GameObject PauseScreen()
    {
        GameObject root = PrefabAsset.Create("Pause Screen");
        PauseScreenHandler handler = root.AddComponent<PauseScreenHandler>();
        // The tabs, the close button and every panel control send to the pause screen root, where
        // PauseScreenHandler sits.
        handler.screenTween = SlideIn(root);

        PrefabBuilder.Button(root, "Extras Tab", "EXTRAS", root, "ShowExtrasPanel");
        PrefabBuilder.Button(root, "Options Tab", "OPTIONS", root, "ShowOptionsPanel");
        PrefabBuilder.Button(root, "Social Tab", "SOCIAL", root, "ShowSocialPanel");
        PrefabBuilder.Button(root, "Close Button", "CLOSE", root, "ClosePauseScreen");

        GameObject extras = PrefabBuilder.Child(root, "Extras Panel");
        handler.extrasPanel = extras.AddComponent<UIPanel>();
        PrefabBuilder.Button(extras, "Rate Button", "RATE", root, "OnRateButtonPressed");
        PrefabBuilder.Button(extras, "Restore Purchases Button", "RESTORE PURCHASES", root, "OnRestorePurchasesButtonPressed");
        PrefabBuilder.Button(extras, "Reset Hazard Level Button", "RESET HAZARD LEVEL", root, "ResetHazardLevel");
        PrefabBuilder.Button(extras, "Reset Player Progress Button", "RESET PLAYER PROGRESS", root, "ResetPlayerProgress");
        PrefabBuilder.Button(extras, "Quit Button", "QUIT", root, "OnQuitButtonPressed");

        GameObject options = PrefabBuilder.Child(root, "Options Panel");
        handler.optionsPanel = options.AddComponent<UIPanel>();
        // Sliders and checkboxes get no caption label, so Game's Set finds them by object name, as
        // in "set Music Volume 0.5" or "set Reverse Inputs on".
        handler.musicVolumeSlider = PrefabBuilder.Slider(options, "Music Volume", root, "OnMusicVolumeChanged");
        handler.soundsVolumeSlider = PrefabBuilder.Slider(options, "Sounds Volume", root, "OnSoundsVolumeChanged");
        handler.inputButtonsVisibleCheckbox = PrefabBuilder.Checkbox(options, "Input Buttons Visible", root, "OnInputButtonsVisibleChanged");
        handler.reverseInputsCheckbox = PrefabBuilder.Checkbox(options, "Reverse Inputs", root, "OnReverseInputsChanged");

        GameObject social = PrefabBuilder.Child(root, "Social Panel");
        handler.socialPanel = social.AddComponent<UIPanel>();
        PrefabBuilder.Button(social, "Email Button", "EMAIL", root, "OnEmailButtonPressed");
        PrefabBuilder.Button(social, "Facebook Button", "FACEBOOK", root, "OnFacebookButtonPressed");
        PrefabBuilder.Button(social, "Twitter Button", "TWITTER", root, "OnTwitterButtonPressed");
        PrefabBuilder.Button(social, "Leaderboards Button", "LEADERBOARDS", root, "OnLeaderboardsButtonPressed");
        return root;
    }

    // the HUD of a run: pause button, jump/slide button and the lives display
    public static GameObject ZoneUI()
    {
        GameObject root = PrefabAsset.Create("Zone UI");
        PauseButton(root);

        JumpSlideButtonHandler jumpSlide = root.AddComponent<JumpSlideButtonHandler>();
        // Built without a target, which Game points at the scene's Jones after spawning the HUD;
        // the handler also keeps the caption label and the button object.
        jumpSlide.buttonMessageComp = PrefabBuilder.Button(root, "Jump Slide Button", "JUMP", null, "TriggerJump");
        jumpSlide.buttonLabelComp = jumpSlide.buttonMessageComp.GetComponentInChildren<UILabel>();
        jumpSlide.buttonVisualObj = jumpSlide.buttonMessageComp.gameObject;

        GameObject lives = PrefabBuilder.Child(root, "Lives Display");
        LivesDisplayHandler livesHandler = lives.AddComponent<LivesDisplayHandler>();
        // The lives display slides in; Game.Lives plays this tween before showing a reduction.
        livesHandler.screenTween = SlideIn(lives);
        livesHandler.livesDisplayLabel = PrefabBuilder.Label(lives, "Lives Label", string.Empty);
        return root;
    }

    public static GameObject ContinueScreen()
    {
        GameObject root = PrefabAsset.Create("Continue Screen");
        ContinueScreenHandler handler = root.AddComponent<ContinueScreenHandler>();
        handler.continueCountdownTween = SlideIn(root);
        // Starts as "CONTINUE?\n10", which label printing shows as "CONTINUE? 10".
        handler.continueCountdownLabel = PrefabBuilder.Label(root, "Continue Countdown Label", "CONTINUE?\n10");
        handler.continuePriceLabel = PrefabBuilder.Label(root, "Continue Price Label", string.Empty);
        // Confirm and cancel send to the screen root, where ContinueScreenHandler sits; the
        // handler also keeps the confirm caption label.
        UIButtonMessage confirm = PrefabBuilder.Button(root, "Continue Confirm Button", "CONTINUE", root, "ConfirmContinue");
        handler.confirmButtonObj = confirm.gameObject;
        handler.continueButtonLabel = confirm.GetComponentInChildren<UILabel>();
        handler.cancelButtonObj = PrefabBuilder.Button(root, "Continue Cancel Button", "CANCEL", root, "CancelContinue").gameObject;
        return root;
    }

    public static GameObject FadeScreen()
    {
        GameObject root = PrefabAsset.Create("Fade Screen");
        FadeScreenHandler handler = root.AddComponent<FadeScreenHandler>();
        handler.colorTween = root.AddComponent<TweenColor>();
        // A half-second colour tween that calls FadeInFinished on the fade screen root when it
        // finishes.
        handler.colorTween.duration = 0.5f;
        handler.colorTween.eventReceiver = root;
        handler.colorTween.callWhenFinished = "FadeInFinished";
        return root;
    }

    static TweenPosition SlideIn(GameObject obj)
    {
        TweenPosition tween = obj.AddComponent<TweenPosition>();
        // Slides from 2000 units up to the local origin in 0.3 seconds, reporting to the object
        // itself; no finish function is set here.
        tween.from = new Vector3(0f, 2000f, 0f);
        tween.to = Vector3.zero;
        tween.duration = 0.3f;
        tween.eventReceiver = obj;
        return tween;
    }
}
