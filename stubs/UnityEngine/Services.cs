// Stand-in for Unity's engine services: Time, Input, PlayerPrefs, Application, Debug, Social, audio,
// Animation and the box Collider used for triggers.
using System;
using System.Collections.Generic;
using System.IO;

namespace UnityEngine
{
    public static class Time
    {
        public static float deltaTime;
        public static float realtimeSinceStartup;
    }

    public static class Input
    {
        internal static bool menuPressed;
        static bool menuDown;

        internal static void BeginFrame()
        {
            menuDown = menuPressed;
            menuPressed = false;
        }

        internal static void EndFrame()
        {
            menuDown = false;
        }

        public static bool GetButtonDown(string buttonName)
        {
            // Only "Menu" is known here, and any other name gives false, unlike Unity, which
            // throws for a button not set up in its input settings.
            return buttonName == "Menu" && menuDown;
        }
    }

    public static class PlayerPrefs
    {
        static readonly SortedDictionary<string, string> values = new SortedDictionary<string, string>();
        static string filePath;
        static bool changed;

        // Keeps the prefs in this file from now on, starting from what it holds.
        public static void UseFile(string path)
        {
            filePath = path;
            values.Clear();
            if (path != null && File.Exists(path))
            {
                foreach (string line in File.ReadAllLines(path))
                {
                    int tab = line.IndexOf('\t');
                    if (tab > 0)
                    {
                        values[Uri.UnescapeDataString(line.Substring(0, tab))] = Uri.UnescapeDataString(line.Substring(tab + 1));
                    }
                }
            }
        }

        internal static void SaveIfChanged()
        {
            if (changed && filePath != null)
            {
                Directory.CreateDirectory(Path.GetDirectoryName(Path.GetFullPath(filePath)));
                List<string> lines = new List<string>();
                foreach (KeyValuePair<string, string> pair in values)
                {
                    lines.Add(Uri.EscapeDataString(pair.Key) + "\t" + Uri.EscapeDataString(pair.Value));
                }
                File.WriteAllLines(filePath, lines);
            }
            changed = false;
        }

        public static bool HasKey(string key)
        {
            return values.ContainsKey(key);
        }

        public static void DeleteKey(string key)
        {
            changed |= values.Remove(key);
        }

        public static int GetInt(string key, int defaultValue = 0)
        {
            int result;
            // Values are kept as text, so a key written with SetString("5") reads back as 5 here,
            // whereas Unity keeps a type for each key and returns the default on a mismatch.
            return values.ContainsKey(key) && int.TryParse(values[key], out result) ? result : defaultValue;
        }

        public static float GetFloat(string key, float defaultValue = 0f)
        {
            float result;
            return values.ContainsKey(key) && float.TryParse(values[key], System.Globalization.NumberStyles.Float,
                System.Globalization.CultureInfo.InvariantCulture, out result) ? result : defaultValue;
        }

        public static string GetString(string key, string defaultValue = "")
        {
            return values.ContainsKey(key) ? values[key] : defaultValue;
        }

        public static void SetInt(string key, int value)
        {
            SetString(key, value.ToString(System.Globalization.CultureInfo.InvariantCulture));
        }

        public static void SetFloat(string key, float value)
        {
            SetString(key, value.ToString(System.Globalization.CultureInfo.InvariantCulture));
        }

        public static void SetString(string key, string value)
        {
            values[key] = value;
            changed = true;
        }
    }

    public enum RuntimePlatform
    {
        Android,
        IPhonePlayer,
    }

    public static class Application
    {
        public static string loadedLevelName = string.Empty;

        public static RuntimePlatform platform
        {
            // Fixed at Android in this stub, whereas Unity reports the platform the game is
            // actually running on.
            get { return RuntimePlatform.Android; }
        }

        public static void OpenURL(string url)
        {
            Debug.Log("[url] open " + url);
        }

        public static void Quit()
        {
            Debug.Log("[app] quit");
            Host.QuitRequested = true;
        }

        public static void LoadLevel(string name)
        {
            Debug.Log("[scene] load " + name);
            Engine.pendingLevel = name;
        }
    }

    public static class Debug
    {
        public static void Log(object message)
        {
            Host.Output.WriteLine(message);
        }

        public static void LogError(object message)
        {
            Host.Errors.Add(string.Empty + message);
            Host.Output.WriteLine("[error] " + message);
        }
    }

    public static class Social
    {
        public static void ShowLeaderboardUI()
        {
            Debug.Log("[social] leaderboard shown");
        }
    }

    public class AudioClip : Object
    {
        public float length;
    }

    public class AudioSource : Behaviour
    {
        public AudioClip clip;
        public float volume = 1f;
        public float pitch = 1f;
        public bool loop;
        bool playing;

        public void Play()
        {
            playing = clip;
            if (playing)
            {
                Debug.Log("[music] play " + clip.name);
            }
        }

        public void Stop()
        {
            if (playing)
            {
                Debug.Log("[music] stop " + clip.name);
            }
            playing = false;
        }
    }

    public class Animation : Behaviour
    {
        string current = string.Empty;

        public bool Play(string animationName)
        {
            current = animationName;
            return true;
        }

        public bool IsPlaying(string animationName)
        {
            // A name counts as playing until another one is played, unlike Unity, where IsPlaying
            // turns false once the clip ends.
            return current == animationName;
        }
    }

    public class Collider : Behaviour
    {
        public bool isTrigger;
        public Vector3 center = Vector3.zero;
        public Vector3 size = Vector3.one;

        internal bool Contains(Vector3 point)
        {
            Vector3 c = transform.position + center;
            return Math.Abs(point.x - c.x) <= size.x / 2f && Math.Abs(point.y - c.y) <= size.y / 2f
                && Math.Abs(point.z - c.z) <= size.z / 2f;
        }
    }
}
