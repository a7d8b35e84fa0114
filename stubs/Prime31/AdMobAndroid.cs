// Stand-in for Prime31's AdMob ads plug-in for Android: prints what it would show; shows no ad.
using System;
using UnityEngine;

public enum AdMobAndroidAd
{
    BANNER,
}

public enum AdMobAdPlacement
{
    TOP_CENTER,
}

public static class AdMobAndroid
{
    public static void init(string publisherId)
    {
        Debug.Log("[ads] init");
    }

    public static void createBanner(AdMobAndroidAd type, AdMobAdPlacement placement)
    {
        Debug.Log("[ads] banner " + type + " at " + placement);
    }

    public static void refreshAd()
    {
        Debug.Log("[ads] banner refreshed");
    }
}

public static class AdMobAndroidManager
{
#pragma warning disable 67
    /// <summary>
    /// None of these events is ever raised here, unlike the plug-in's manager, which raises them as
    /// ads load, fail, open or close.
    /// </summary>
    public static event Action dismissingScreenEvent;
    public static event Action<string> failedToReceiveAdEvent;
    public static event Action leavingApplicationEvent;
    public static event Action presentingScreenEvent;
    public static event Action receivedAdEvent;
    public static event Action interstitialDismissingScreenEvent;
    public static event Action<string> interstitialFailedToReceiveAdEvent;
    public static event Action interstitialLeavingApplicationEvent;
    public static event Action interstitialPresentingScreenEvent;
    public static event Action interstitialReceivedAdEvent;
#pragma warning restore 67
}
