/*
 * Drives the pause screen, saved settings, the reset options, the run HUD (jump or slide button,
 * lives display, continue screen) and the opening fade screen. Most tests tap through the UI by
 * button text and then check the manager singletons, the loaded scene, label text or printed host
 * output. Two tests relaunch the game, once with a shared prefs file to check persistence and once
 * with empty prefs to start over.
 */
using System.IO;
using UnityEngine;
using Xunit;

// The pause screen and the HUD of a run: input buttons, lives, continue and fade screens.
public class PauseAndHudTests : GameTest
{
    bool PauseScreenShown()
    {
        // Unity's GameObject.Find returns only active objects, so a hidden pause screen counts as
        // not shown.
        return GameObject.Find("Pause Screen") != null;
    }

    [Fact]
    public void PauseScreenSettingsPanelsAndLinks()
    {
        StartAtIdle();
        Tap("MENU");
        Assert.True(PauseScreenShown());
        Assert.True(GameObject.Find("Options Panel") != null && GameObject.Find("Social Panel") == null);

        // Set returns true only while the named control is on screen; on the social panel the same
        // call for Music Volume returns false.
        Assert.True(game.Set("Music Volume", "0.25"));
        Assert.True(game.Set("Reverse Inputs", "on"));
        Assert.True(game.Set("Input Buttons Visible", "off"));
        Assert.Equal(0.25f, MusicManager.Singleton.MusicVolume);
        Assert.True(GUIManager.Singleton.IsInputReversed);
        Assert.False(GUIManager.Singleton.AreInputButtonsVisible);

        Tap("SOCIAL");
        Assert.True(GameObject.Find("Social Panel") != null && GameObject.Find("Options Panel") == null);
        Assert.False(game.Set("Music Volume", "1"));
        Tap("EMAIL");
        Tap("FACEBOOK");
        Tap("TWITTER");
        Tap("LEADERBOARDS");
        Assert.True(Printed("[url] open mailto:support@studio.example"));
        Assert.True(Printed("[url] open http://www.facebook.com/examplestudio"));
        Assert.True(Printed("[url] open http://twitter.com/ExampleStudio"));
        Assert.True(Printed("[social] leaderboard shown"));

        Tap("EXTRAS");
        Tap("RATE");
        Tap("RESTORE PURCHASES");
        Assert.True(Printed("[dialog] review prompt: Are you having fun?"));
        Tap("CLOSE");
        Assert.False(PauseScreenShown());

        Tap("MENU");
        // With the pause screen open, the Menu key closes it just as CLOSE does.
        game.Menu();
        game.Wait(1f);
        Assert.False(PauseScreenShown());
        Tap("MENU");
        Tap("EXTRAS");
        Tap("QUIT");
        Assert.True(Host.QuitRequested);
    }

    [Fact]
    public void SettingsAndProgressAreKeptBetweenLaunches()
    {
        string prefsFile = Path.Combine(Path.GetTempPath(), Path.GetRandomFileName());
        Start(false, prefsFile);
        StartAtIdle();
        Tap("MENU");
        game.Set("Sounds Volume", "0.5");
        ScoreManager.Singleton.AddEarnedKittyCredits(42);
        // One frame runs after the changes and before the relaunch that reuses the same prefs
        // file.
        game.Step();

        Start(false, prefsFile);
        // The file is removed as soon as the second launch has started; the assertions then read
        // the state that launch loaded.
        File.Delete(prefsFile);
        Assert.Equal(0.5f, MusicManager.Singleton.SoundsVolume);
        Assert.Equal(42, ScoreManager.Singleton.CurKittyCredit);
        Assert.False(GameStateManager.Singleton.IsTimeForTutorial);
    }

    [Fact]
    public void ResetHazardLevelIsADeathAtTheFirstFirehouse()
    {
        StartAtIdle();
        // Two increases take the hazard from 1 to 3, the value the Death event and the
        // end-of-level text must report.
        HazardManager.Singleton.IncreaseHazardLevel();
        HazardManager.Singleton.IncreaseHazardLevel();
        Tap("MENU");
        Tap("EXTRAS");
        Tap("RESET HAZARD LEVEL");

        // Resetting the hazard level counts as a death: the game returns to the first firehouse at
        // hazard 1 and requires the death celebration.
        Assert.Equal(RunnerSoul.FirstFirehouseSceneName, Application.loadedLevelName);
        Assert.Equal(1, HazardManager.Singleton.CurHazardLevel);
        Assert.True(GameStateManager.Singleton.DeathCelebrationRequired);
        Assert.Equal("3", FlurryAndroid.Events.FindLast(e => e.name == "Death").parameters["Hazard"]);
        WaitFor(() => Text("End Of Level Desc Label") != null && Text("End Of Level Desc Label").Contains("HAZARD 3"));
        Assert.False(PauseScreenShown());
    }

    [Fact]
    public void ResetPlayerProgressKeepsPurchasesAndSettings()
    {
        StartAtIdle();
        ScoreManager.Singleton.AddEarnedKittyCredits(500);
        // Abilities and credits set here must be cleared, while the kitty doubler purchase and the
        // music volume must survive the reset.
        GameStateManager.Singleton.RegenerationAbilityLevel = 2;
        GameStateManager.Singleton.HasKittyDoubler = true;
        MusicManager.Singleton.MusicVolume = 0.3f;
        MissionManager.Singleton.AddProgressTowardGoal(MissionManager.GoalType.BeatLevel, 1);
        MissionManager.Singleton.UpdateFirstMission();
        Tap("MENU");
        Tap("EXTRAS");
        Tap("RESET PLAYER PROGRESS");

        Assert.Equal(0, ScoreManager.Singleton.CurKittyCredit);
        Assert.Equal(0, GameStateManager.Singleton.RegenerationAbilityLevel);
        Assert.True(GameStateManager.Singleton.IsTimeForTutorial);
        Assert.True(GameStateManager.Singleton.HasKittyDoubler);
        Assert.Equal(0.3f, MusicManager.Singleton.MusicVolume);
        string name;
        string desc;
        int progress;
        int target;
        MissionManager.RewardType rewardType;
        int rewardAmount;
        MissionManager.Singleton.GetFirstMission(out name, out desc, out progress, out target, out rewardType, out rewardAmount);
        // After the reset the first mission is back to the opening mission, so the BeatLevel
        // progress and update above are undone.
        Assert.Equal("It Begins", name);
        Assert.Equal(RunnerSoul.FirstFirehouseSceneName, Application.loadedLevelName);
    }

    [Fact]
    public void JumpSlideButtonFollowsTheInputSettings()
    {
        StartAtIdle();
        GUIManager.Singleton.IsInputReversed = true;
        RunToZone();
        // With inputs reversed the run button reads SLIDE, so no button reads JUMP.
        Assert.False(game.Tap("JUMP"));
        Tap("SLIDE");
        Assert.True(game.Player.GetComponent<Animation>().IsPlaying("Slide"));

        Start(false, null);
        StartAtIdle();
        // The second launch starts from empty prefs, so only hidden input buttons apply; the Menu
        // button must still be tappable.
        GUIManager.Singleton.AreInputButtonsVisible = false;
        RunToZone();
        Assert.False(game.Tap("JUMP"));
        Assert.True(game.Tap("MENU"));
    }

    [Fact]
    public void LivesDisplayShowsTheReductionThenHides()
    {
        StartAtIdle();
        RunToZone();
        game.Lives(3, 2);
        game.Step();
        Assert.Equal("3 LIVES", Text("Lives Label"));
        // The label shows the old count for TimeUntilLivesReduction, then the reduced count; 0.1 s
        // is added so the change has happened.
        game.Wait(LivesDisplayHandler.TimeUntilLivesReduction + 0.1f);
        Assert.Equal("2 LIVES", Text("Lives Label"));
        Transform display = GameObject.Find("Lives Display").transform;
        Assert.Equal(Vector3.zero, display.localPosition);
        game.Wait(2.5f);
        // The display starts at its local origin and, about 2.5 s after the reduction, sits at y
        // 2000.
        Assert.Equal(2000f, display.localPosition.y);

        game.Lives(2, 1);
        game.Wait(LivesDisplayHandler.TimeUntilLivesReduction + 0.1f);
        Assert.Equal("1 LIVES", Text("Lives Label"));
    }

    [Fact]
    public void ContinueScreenPriceCountdownAndPayment()
    {
        StartAtIdle();
        HazardManager.Singleton.IncreaseHazardLevel();
        RunToZone();
        game.OpenContinueScreen();
        game.Step();
        // One increase puts the hazard at 2, and the price is 4 GK, twice the hazard level,
        // matching 6 GK at hazard 3 in the rules tests.
        Assert.Equal("4 GK", Text("Continue Price Label"));
        // The countdown starts at 9 and drops by one each second, so 8 shows after 1.1 s.
        Assert.Equal("CONTINUE? 9", Text("Continue Countdown Label"));
        game.Wait(1.1f);
        Assert.Equal("CONTINUE? 8", Text("Continue Countdown Label"));

        Tap("CONTINUE");
        Assert.Equal("INSUFFICIENT GK", Text("Continue Countdown Label"));
        game.Wait(2f);
        // With 0 GK, tapping CONTINUE replaces the countdown with the insufficient message, and
        // the countdown does not overwrite it 2 s later.
        Assert.Equal("INSUFFICIENT GK", Text("Continue Countdown Label"));

        game.OpenContinueScreen();
        ScoreManager.Singleton.AddEarnedGoldenKittyCredits(5);
        game.Step();
        game.ContinueScreen.ConfirmContinue();
        // 5 GK minus the 4 GK price leaves 1.
        Assert.Equal(1, ScoreManager.Singleton.CurGoldenKittyCredit);
        Assert.True(Logged("Continued"));
    }

    [Fact]
    public void FadeScreenFadesInThenGoes()
    {
        // Unity names instantiated copies with a "(Clone)" suffix; the fade screen exists at
        // launch and is gone 0.6 s later.
        Assert.True(GameObject.Find("Fade Screen(Clone)") != null);
        game.Wait(0.6f);
        Assert.True(GameObject.Find("Fade Screen(Clone)") == null);
    }
}
