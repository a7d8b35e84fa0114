/*
 * Shows one banner ad at the top centre for the free version and refreshes it on a fixed timer.
 * The first instance to wake becomes a singleton that survives scene loads; later copies destroy
 * themselves. Ads initialise in Awake only if IsFreeVersion is already true, and initialise again
 * when the app resumes from a pause. While registered, Update adds up frame time and acts each
 * time the total passes TimeBetweenAds: it creates the banner the first time and refreshes it
 * after that.
 */
using UnityEngine;

public class AdMobManager : MonoBehaviour
{
	// Unique per app ad ID from AdMob
	const string AdMobPublisherID = "YOUR_ADMOB_PUBLISHER_ID";
	/// <summary>
	/// Seconds between banner actions. The check is strict, so with 0.02 s frames the action fires
	/// on the frame where the total first goes past 15.
	/// </summary>
	private const float TimeBetweenAds = 15.0f;
	/// <summary>
	/// Static and read in Awake, so it must be set before the first instance wakes, or no ads are
	/// initialised until a resume from pause.
	/// </summary>
	public static bool IsFreeVersion = false;
	
	/// <summary>
	/// Gates Update. It is set by each init call and cleared on pause or destroy, so the timer does
	/// not advance while paused.
	/// </summary>
	bool isRegistered = false;
	/// <summary>
	/// Makes createBanner run at most once per instance; every later timer tick calls refreshAd
	/// instead.
	/// </summary>
	bool adCreated = false;
	float timeToNextAd = 0;
	
	//singleton
	static AdMobManager singleton = null;
	public static AdMobManager Singleton
	{
		get { return singleton; }
	}
	
	/// <summary>
	/// Paired with OnDisable so the static events drop this instance's handlers once it is disabled
	/// or destroyed.
	/// </summary>
	void OnEnable()
	{
		AdMobAndroidManager.dismissingScreenEvent += dismissingScreenEvent;
		AdMobAndroidManager.failedToReceiveAdEvent += failedToReceiveAdEvent;
		AdMobAndroidManager.leavingApplicationEvent += leavingApplicationEvent;
		AdMobAndroidManager.presentingScreenEvent += presentingScreenEvent;
		AdMobAndroidManager.receivedAdEvent += receivedAdEvent;
		AdMobAndroidManager.interstitialDismissingScreenEvent += interstitialDismissingScreenEvent;
		AdMobAndroidManager.interstitialFailedToReceiveAdEvent += interstitialFailedToReceiveAdEvent;
		AdMobAndroidManager.interstitialLeavingApplicationEvent += interstitialLeavingApplicationEvent;
		AdMobAndroidManager.interstitialPresentingScreenEvent += interstitialPresentingScreenEvent;
		AdMobAndroidManager.interstitialReceivedAdEvent += interstitialReceivedAdEvent;
	}
	
	void OnDisable()
	{
		AdMobAndroidManager.dismissingScreenEvent -= dismissingScreenEvent;
		AdMobAndroidManager.failedToReceiveAdEvent -= failedToReceiveAdEvent;
		AdMobAndroidManager.leavingApplicationEvent -= leavingApplicationEvent;
		AdMobAndroidManager.presentingScreenEvent -= presentingScreenEvent;
		AdMobAndroidManager.receivedAdEvent -= receivedAdEvent;
		AdMobAndroidManager.interstitialDismissingScreenEvent -= interstitialDismissingScreenEvent;
		AdMobAndroidManager.interstitialFailedToReceiveAdEvent -= interstitialFailedToReceiveAdEvent;
		AdMobAndroidManager.interstitialLeavingApplicationEvent -= interstitialLeavingApplicationEvent;
		AdMobAndroidManager.interstitialPresentingScreenEvent -= interstitialPresentingScreenEvent;
		AdMobAndroidManager.interstitialReceivedAdEvent -= interstitialReceivedAdEvent;
	}
	
	// Use this for initialization
	void Awake ()
	{
		// The first instance wins, and its GameObject persists across scene loads. A copy in a
		// reloaded scene removes its whole GameObject.
		if (singleton == null)
		{
			DontDestroyOnLoad(this.gameObject);
			singleton = this;
			
			if (IsFreeVersion)
			{
				AdMobAndroid.init(AdMobPublisherID);
				isRegistered = true;
			}
		}
		else
		{
			Destroy (this.gameObject);
		}
	}
	
	void OnDestroy()
	{
		if (IsFreeVersion == false)
		{
			return ;
		}
		
		if (isRegistered)
		{
			isRegistered = false;
		}
	}
	
	void Update ()
	{
		if (isRegistered == false)
		{
			return ;
		}
		
		bool updateAd = false;
		timeToNextAd += Time.deltaTime;
		// The banner is first created only after the first interval, so nothing shows during
		// roughly the first 15 seconds.
		if (timeToNextAd > TimeBetweenAds)
		{
			// Resetting to zero discards any overshoot, so intervals drift slightly longer than 15
			// s.
			timeToNextAd = 0;
			updateAd = true;
		}
		if (updateAd)
		{
			if (adCreated == false)
			{
				AdMobAndroid.createBanner(AdMobAndroidAd.BANNER, AdMobAdPlacement.TOP_CENTER);
				adCreated = true;
			}
			else
			{
				AdMobAndroid.refreshAd();
			}
		}
	}
	
	public void OnApplicationPause(bool isPausing)
	{
		if (IsFreeVersion == false)
		{
			return ;
		}
		
		if (isPausing)
		{
			if (isRegistered)
			{
				isRegistered = false;
			}
		}
		else
		{
			// Resuming calls init again unconditionally, while pausing only clears the flag, so
			// adCreated keeps later ticks on refreshAd.
			AdMobAndroid.init(AdMobPublisherID);
			isRegistered = true;
		}
	}
	
	void dismissingScreenEvent()
	{
	}
	
	void failedToReceiveAdEvent( string error )
	{
	}
	
	void leavingApplicationEvent()
	{
	}
	
	void presentingScreenEvent()
	{
	}
	
	void receivedAdEvent()
	{
	}
	
	void interstitialDismissingScreenEvent()
	{
	}
	
	void interstitialFailedToReceiveAdEvent( string error )
	{
	}
	
	void interstitialLeavingApplicationEvent()
	{
	}
	
	void interstitialPresentingScreenEvent()
	{
	}
	
	void interstitialReceivedAdEvent()
	{
	}
}
