/*
 * Sends analytics events through FlurryAndroid for play, store, tutorial and sharing actions. The
 * first instance becomes a persistent singleton and opens a session in Awake. It closes that
 * session on pause or destroy and opens a new one on resume, and isRegistered records whether a
 * session is open. Each public method builds a new string dictionary and logs one named event;
 * PickupCollected logs two. Several methods read HazardManager, ScoreManager or PerformanceManager
 * singletons, so those objects must exist when the methods are called.
 */
using UnityEngine;
using System.Collections.Generic;

public class MetricsManager : MonoBehaviour
{
	/// <summary>
	/// True while a session is open, so a session is never ended twice.
	/// </summary>
	bool isRegistered = false;
	string flurryAppID = "YOUR_FLURRY_APP_ID";
	
	//singleton
	static MetricsManager singleton = null;
	public static MetricsManager Singleton
	{
		get { return singleton; }
	}
	
	void Awake ()
	{
		if (singleton == null)
		{
			DontDestroyOnLoad(this.gameObject);
			singleton = this;
			
			FlurryAndroid.onStartSession(flurryAppID, false, false);
			isRegistered = true;
		}
		else
		{
			Destroy (this.gameObject);
		}
	}
	
	void OnDestroy()
	{
		// A duplicate destroyed in Awake never registered, so destroying it does not end the
		// singleton's session.
		if (isRegistered)
		{
			FlurryAndroid.onEndSession();
			isRegistered = false;
		}
	}
	
	public void OnApplicationPause(bool isPausing)
	{
		if (isPausing)
		{
			if (isRegistered)
			{
				FlurryAndroid.onEndSession();
				isRegistered = false;
			}
		}
		else
		{
			// Resume starts a session even if one is somehow still open, then marks it registered.
			FlurryAndroid.onStartSession(flurryAppID, false, false);
			isRegistered = true;
		}
	}
	
	public void StartOfLevel(string levelName)
	{
		Dictionary<string, string> eventParams = new Dictionary<string, string>();
		eventParams.Add("Level Name", levelName);
		// The hazard level goes into the event name, for example "Start Of Level 3", so each level
		// becomes its own event while the scene name travels as a parameter.
		FlurryAndroid.logEvent("Start Of Level " + HazardManager.Singleton.CurHazardLevel, eventParams);
	}
	
	public void EndOfLevelEvent()
	{
		Dictionary<string, string> eventParams = new Dictionary<string, string>();
		// Concatenating with string.Empty turns the count into decimal text, for example 12
		// becomes "12".
		eventParams.Add("K Rescued", string.Empty + ScoreManager.Singleton.KittiesRescuedLastZone);
		eventParams.Add("GK Rescued", string.Empty + ScoreManager.Singleton.GoldenKittiesRescuedLastZone);
		FlurryAndroid.logEvent("End Of Level " + HazardManager.Singleton.CurHazardLevel, eventParams);
	}
	
	public void PickupCollected(PowerupPickup.PowerupType type, bool wasGK = false)
	{
		Dictionary<string, string> eventParams = new Dictionary<string, string>();
		eventParams.Add("Collected", string.Empty + true);
		// A golden pickup overrides the type. A type other than the three listed adds no Type
		// entry at all.
		if (wasGK)
		{
			eventParams.Add("Type", "GK");
		}
		else if (type == PowerupPickup.PowerupType.Health)
		{
			eventParams.Add("Type", "Health");
		}
		else if (type == PowerupPickup.PowerupType.Invuln)
		{
			eventParams.Add("Type", "Invuln");
		}
		else if (type == PowerupPickup.PowerupType.KittyMagnet)
		{
   			eventParams.Add("Type", "Kitty Magnet");
		}
		FlurryAndroid.logEvent("Pickup At Level " + HazardManager.Singleton.CurHazardLevel, eventParams);
		
		Dictionary<string, string> fpsEventParams = new Dictionary<string, string>();
		// Example: AverageFPS 24.6 is reported as "25" with tier Medium, because 24.6 is above 20
		// but not above 28. Exactly 28 falls to Medium, and exactly 15 falls to Horrible.
		fpsEventParams.Add("FPS", string.Empty + Mathf.RoundToInt(PerformanceManager.Singleton.AverageFPS));
		if (PerformanceManager.Singleton.AverageFPS > 28)
		{
			fpsEventParams.Add("FPS Tier", "High");
		}
		else if (PerformanceManager.Singleton.AverageFPS > 20)
		{
			fpsEventParams.Add("FPS Tier", "Medium");
		}
		else if (PerformanceManager.Singleton.AverageFPS > 15)
		{
			fpsEventParams.Add("FPS Tier", "Low");
		}
		else
		{
			fpsEventParams.Add("FPS Tier", "Horrible");
		}
	   	// This second event is keyed by scene name, so a frame-rate sample is taken at each
	   	// collected pickup, grouped per scene.
	   	FlurryAndroid.logEvent("FPS on " + Application.loadedLevelName, fpsEventParams);
	}
	
	public void PickupDespawned(PowerupPickup.PowerupType type, bool wasGK = false)
	{
		Dictionary<string, string> eventParams = new Dictionary<string, string>();
		// Mirrors PickupCollected with Collected set to "False" and logs no frame-rate event.
		eventParams.Add("Collected", string.Empty + false);
		if (wasGK)
		{
			eventParams.Add("Type", "GK");
		}
		else if (type == PowerupPickup.PowerupType.Health)
		{
			eventParams.Add("Type", "Health");
		}
		else if (type == PowerupPickup.PowerupType.Invuln)
		{
			eventParams.Add("Type", "Invuln");
		}
		else if (type == PowerupPickup.PowerupType.KittyMagnet)
		{
   			eventParams.Add("Type", "Kitty Magnet");
		}
		FlurryAndroid.logEvent("Pickup At Level " + HazardManager.Singleton.CurHazardLevel, eventParams);
	}
	
	public void Died()
	{
		Dictionary<string, string> eventParams = new Dictionary<string, string>();
		// Uses LastHazardLevel, whereas the level start, level end and pickup events use
		// CurHazardLevel.
		eventParams.Add("Hazard", string.Empty + HazardManager.Singleton.LastHazardLevel);
		FlurryAndroid.logEvent("Death", eventParams);
	}
	
	public void Continued(bool boughtOnSpot)
	{
		Dictionary<string, string> eventParams = new Dictionary<string, string>();
		eventParams.Add("Hazard", string.Empty + HazardManager.Singleton.LastHazardLevel);
		
		// True means the continue was paid for with money on the spot; otherwise it is recorded as
		// paid in GK.
		if (boughtOnSpot)
		{
			eventParams.Add("Payment", "Money");
		}
		else
		{
			eventParams.Add("Payment", "GK");
		}
		
   		FlurryAndroid.logEvent("Continued", eventParams);
	}
	
	public void WentToStore(bool usedWindowShortcut)
	{
		Dictionary<string, string> eventParams = new Dictionary<string, string>();
		if (usedWindowShortcut)
		{
			eventParams.Add("Source", "Shortcut");
		}
		else
		{
			eventParams.Add("Source", "Main Button");
		}
   		FlurryAndroid.logEvent("Went To Store", eventParams);
	}

	public void BoughtGK(int amount)
	{
		Dictionary<string, string> eventParams = new Dictionary<string, string>();
		// The amount gets the suffix, for example 100 becomes "100GK".
		eventParams.Add("Amount", string.Empty + amount + "GK");
		FlurryAndroid.logEvent("Bought Currency", eventParams);
	}
	
	public void BoughtIAP(IAPManager.IAPTypes type)
	{
		Dictionary<string, string> eventParams = new Dictionary<string, string>();
		eventParams.Add("Item", type.ToString());
		FlurryAndroid.logEvent("Bought IAP", eventParams);
	}
	
	public void StoreBoughtAnything(StoreScreenHandler.StoreItemCode type)
	{
		Dictionary<string, string> eventParams = new Dictionary<string, string>();
		eventParams.Add("Item", type.ToString());
		FlurryAndroid.logEvent("Bought Anything", eventParams);
	}
		
	public void StoreBoughtSomethingRealMoney(StoreScreenHandler.StoreItemCode type)
	{
		Dictionary<string, string> eventParams = new Dictionary<string, string>();
		eventParams.Add("Item", type.ToString());
   		FlurryAndroid.logEvent("Bought Something Real Money", eventParams);
	}
	
	public void StoreBoughtSomethingFakeMoney(StoreScreenHandler.StoreItemCode type, bool paidInGK)
	{
		Dictionary<string, string> eventParams = new Dictionary<string, string>();
		eventParams.Add("Item", type.ToString());
		if (paidInGK)
		{
			eventParams.Add("Currency", "GK");
		}
		else
		{
			// Any purchase not paid in GK is tagged with the currency "k".
			eventParams.Add("Currency", "k");
		}
   		FlurryAndroid.logEvent("Bought Something Fake Money", eventParams);
	}
	
	public void StartedTutorial()
	{
		// The tutorial events carry no parameters, only the event name.
		FlurryAndroid.logEvent("Started Tutorial");
	}
	
	public void FinishedTutorial()
	{
		FlurryAndroid.logEvent("Finished Tutorial");
	}
	
	public void SkippedTutorial()
	{
		FlurryAndroid.logEvent("Skipped Tutorial");
	}
	
   	public void SavedKitty(bool isGolden)
	{
		Dictionary<string, string> eventParams = new Dictionary<string, string>();
		if (isGolden)
		{
			eventParams.Add("Type", "Golden");
		}
		else
		{
			eventParams.Add("Type", "Regular");
		}
		FlurryAndroid.logEvent("Kitty Saved", eventParams);
	}
	
	public void ScoreTweet(bool wasRewarded, bool wasSkipped)
	{
		Dictionary<string, string> eventParams = new Dictionary<string, string>();
		
		// The two flags map to four reactions; the rewarded check comes first, so skipping a
		// rewarded tweet gives "Skipped Rewarded" rather than "Skipped".
		if (wasRewarded)
		{
			if (wasSkipped)
			{
				eventParams.Add("Reaction", "Skipped Rewarded");
			}
			else
			{
				eventParams.Add("Reaction", "Tweeted Rewarded");
			}
		}
		else if (wasSkipped)
		{
			eventParams.Add("Reaction", "Skipped");
		}
		else
		{
			eventParams.Add("Reaction", "Tweeted");
		}
			
   		FlurryAndroid.logEvent("Score Tweet", eventParams);
	}
}
