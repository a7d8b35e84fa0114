/*
 * Gives each test class a freshly launched game whose host output goes to a string writer, plus
 * helpers that tap buttons, advance frames and read labels, printed output and recorded analytics
 * events. The constructor launches the premium build (free is false) with empty prefs. A test may
 * call Start again to relaunch, and passing the same prefs file to both launches carries saved
 * state across. Tests run one at a time because Host.Output and the manager singletons are shared
 * static state. Dispose puts console output back and fails the test if the host recorded any
 * error.
 */
using System;
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;
using Object = UnityEngine.Object;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

// Starts the game as the example does, from empty prefs, and drives it with taps, the Menu key and frames.
public abstract class GameTest : IDisposable
{
    protected readonly StringWriter output = new StringWriter();
    protected Game game;

    protected GameTest()
    {
        Start(false, null);
    }

    protected void Start(bool free, string prefsFile)
    {
        Host.Output = output;
        game = Game.Start(free, prefsFile);
    }

    public void Dispose()
    {
        Host.Output = Console.Out;
        Assert.Empty(Host.Errors);
    }

    // taps the button that reads text as soon as it shows, then lets a second pass
    protected void Tap(string text, float seconds = 5f)
    {
        bool tapped = false;
        // Each failed attempt advances one frame, so the timeout is measured in game time as a
        // count of Host.FrameTime steps rather than in wall-clock time.
        for (float t = 0f; t < seconds && !tapped; t += Host.FrameTime)
        {
            tapped = game.Tap(text);
            if (!tapped)
            {
                game.Step();
            }
        }
        Assert.True(tapped, "no button reads " + text);
        game.Wait(1f);
    }

    protected string Text(string labelName)
    {
        // Several labels can share a name, and the last one found is used; null comes back when
        // none exists, which is why WaitFor conditions check for null before calling Contains.
        UILabel label = Object.FindObjectsOfType<UILabel>().LastOrDefault(l => l.name == labelName);
        return label == null ? null : Game.Plain(label.text);
    }

    protected bool Shows(string text)
    {
        return Object.FindObjectsOfType<UILabel>().Any(l => Game.Plain(l.text) == text);
    }

    protected bool Printed(string text)
    {
        return output.ToString().Contains(text);
    }

    protected bool Logged(string eventName)
    {
        return FlurryAndroid.Events.Any(e => e.name == eventName);
    }

    // the tutorial done and today's reward given, Jones waits downstairs
    protected void StartAtIdle()
    {
        GameStateManager.Singleton.TutorialCompleted();
        // Writes the current UTC time as a decimal tick count, the same format the daily-reward
        // tests write, so the 24-hour daily reward reads as not yet due.
        PlayerPrefs.SetString("LastDailyRewardTime", string.Empty + DateTime.UtcNow.Ticks);
        game.Wait(1f);
        Assert.True(GUIManager.Singleton.IsFirehouseMainRoomUIActive());
    }

    protected void RunToZone()
    {
        Tap("RUN");
        game.Wait(0.5f);
        Assert.Contains(Application.loadedLevelName, Game.ZoneSceneNames);
    }

    protected void GoUpstairs()
    {
        Tap("UPGRADES");
        game.Wait(2.5f);
        Assert.True(GUIManager.Singleton.IsFirehouseShopUIActive());
    }

    protected void WaitFor(Func<bool> condition, float seconds = 20f)
    {
        for (float t = 0f; t < seconds && !condition(); t += Host.FrameTime)
        {
            game.Step();
        }
        // The condition is checked once more after the loop, so a timeout ends in a failed
        // assertion with the number of seconds allowed.
        Assert.True(condition(), "not reached in " + seconds + " s");
    }

}
