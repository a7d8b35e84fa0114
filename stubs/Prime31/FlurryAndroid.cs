// Stand-in for Prime31's Flurry analytics plug-in for Android: prints each session change and event,
// and keeps the events so they can be read back.
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

public static class FlurryAndroid
{
    public class LoggedEvent
    {
        public string name;
        public Dictionary<string, string> parameters;
    }

    public static readonly List<LoggedEvent> Events = new List<LoggedEvent>();
    public static bool SessionActive;

    internal static void Reset()
    {
        Events.Clear();
        SessionActive = false;
    }

    /// <summary>
    /// Ignores its arguments and contacts no service; Prime31's call starts a Flurry session under
    /// the given API key.
    /// </summary>
    public static void onStartSession(string apiKey, bool enableLogging, bool enableCrashReporting)
    {
        SessionActive = true;
        Debug.Log("[analytics] session started");
    }

    public static void onEndSession()
    {
        SessionActive = false;
        Debug.Log("[analytics] session ended");
    }

    public static void logEvent(string eventName)
    {
        logEvent(eventName, new Dictionary<string, string>());
    }

    public static void logEvent(string eventName, Dictionary<string, string> parameters)
    {
        Events.Add(new LoggedEvent { name = eventName, parameters = new Dictionary<string, string>(parameters) });
        string details = string.Join(", ", parameters.Select(p => p.Key + "=" + p.Value));
        Debug.Log("[analytics] " + eventName + (details.Length > 0 ? " {" + details + "}" : string.Empty));
    }
}
