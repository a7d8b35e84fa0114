// Stand-in for the Unity player that hosts the game: the one entry a host program uses to run frames,
// press the device's Menu key, pause or resume the app and build the scenes the game asks for.
using System;
using System.Collections.Generic;
using System.IO;

namespace UnityEngine
{
    public static class Host
    {
        public const float FrameTime = 1f / 30f;

        public static Action<string> SceneLoader;
        public static bool QuitRequested;
        public static TextWriter Output = Console.Out;
        public static readonly List<string> Errors = new List<string>();

        // A fresh world: no objects, time at zero, empty prefs held in memory, services reset.
        public static void Reset()
        {
            Engine.Clear();
            Time.deltaTime = 0f;
            Time.realtimeSinceStartup = 0f;
            Input.menuPressed = false;
            Input.EndFrame();
            PlayerPrefs.UseFile(null);
            Random.generator = new System.Random(1);
            Application.loadedLevelName = string.Empty;
            PathologicalGames.PoolManager.Pools.Clear();
            FlurryAndroid.Reset();
            GoogleIAB.Reset();
            SceneLoader = null;
            QuitRequested = false;
            Errors.Clear();
        }

        public static void Step()
        {
            Engine.Frame();
        }

        public static void PressMenu()
        {
            Input.menuPressed = true;
        }

        public static void SetPaused(bool paused)
        {
            Engine.SendToAll("OnApplicationPause", paused);
        }

        public static void LoadScene(string name)
        {
            Application.LoadLevel(name);
        }

        // Runs an action at the start of a frame some seconds from now, as a device service answers.
        internal static void Later(Action action, float seconds)
        {
            Engine.later.Add(new KeyValuePair<float, Action>(Time.realtimeSinceStartup + seconds, action));
        }
    }
}
