// Stand-in for Prime31's Etcetera plug-in for Android: prints the device dialogs it would show.
using UnityEngine;

public static class EtceteraAndroid
{
    public static void showAlert(string title, string message, string positiveButton)
    {
        Debug.Log("[dialog] " + title + " " + message + " [" + positiveButton + "]");
    }

    public static void askForReview(int launchesUntilPrompt, int hoursUntilFirstPrompt, int hoursBetweenPrompts,
        string title, string message, bool isAmazonAppStore)
    {
        // Logs each call; the plug-in waits out launch and hour counts first.
        Debug.Log("[dialog] review prompt after " + launchesUntilPrompt + " launches: " + title + " " + message);
    }

    public static void askForReviewNow(string title, string message, bool isAmazonAppStore)
    {
        Debug.Log("[dialog] review prompt: " + title + " " + message);
    }
}
