/*
 * Routes in-app purchase requests from game objects to Google Play billing, one request at a time,
 * and reports results back by SendMessage. A caller passes a response GameObject to
 * GetPurchaseInfo or Purchase; it is held in curPurchaseResponseTarget, and that target blocks new
 * requests until a reply method sends one message and clears it. If billing is not yet
 * initialised, the request is parked in the post-init fields, GoogleIAB.init is called, and
 * GooglePlayBillingSupportedEvent replays it once billing is up. Static GoogleIAB events,
 * subscribed in OnEnable, deliver inventory and purchase results, which PurchaseSucceeded turns
 * into credits, unlocks, metrics and an alert.
 */
using UnityEngine;

public class IAPManager : MonoBehaviour {

    /// <summary>
    /// Unknown is both the "nothing queued" marker for googlePlayPostInitType and the result when a
    /// store product ID matches none of the known IDs.
    /// </summary>
    public enum IAPTypes
    {
        Unknown,

        SmallGKBag,
        MediumGKBag,
        LargeGKBag,
        KittyDoubler,
        NineLives
    }

    /// <summary>
    /// Store details for one product, built from the first SKU of an inventory reply and passed to
    /// the caller's PurchaseInfoRetrieved handler; price is the store's display string, not a
    /// number.
    /// </summary>
    public class IAPInfo
    {
        public IAPTypes type;
        public string name;
        public string desc;
        public string price;

        public IAPInfo(IAPTypes newType, string newName, string newDesc, string newPrice)
        {
            type = newType;
            name = newName;
            desc = newDesc;
            price = newPrice;
        }
    }

    public const string urlStoreGooglePlay = "http://play.google.com/store/apps/details?id=com.pelbelix.jonesonfire";
    public const string urlStoreAmazon = "http://www.amazon.com/gp/mas/dl/android?p=com.pelbelix.jonesonfire";
    public const string urlStoreIOS = "https://itunes.apple.com/app/jones-on-fire/id576520314?ls=1&mt=8";
    public const string urlStoreGeneric = "http://www.ixrovex.com/projects/jones-on-fire/";


    private static IAPManager singleton = null;
    public static IAPManager Singleton
    {
        get
        {
            return singleton;
        }
    }


    /// <summary>
    /// Golden kitty credits per bag: 100 small, 500 medium, 2000 large. PurchaseSucceeded uses the
    /// same values for both the metrics call and the credit grant.
    /// </summary>
    public static int StoreSmallGKBagSize
    {
        get
        {
            int amount = 100;
            return amount;
        }
    }

    public static int StoreMediumGKBagSize
    {
        get
        {
            int amount = 500;
            return amount;
        }
    }

    public static int StoreLargeGKBagSize
    {
        get
        {
            int amount = 2000;
            return amount;
        }
    }

    /// <summary>
    /// Returns null when no IAPManager has run Awake yet. On Android the store flags choose the
    /// URL, with the Amazon flag checked before the Google Play flag; every other platform, iPhone
    /// included, falls through to the generic URL.
    /// </summary>
    public static string GetStoreURL()
    {
        if (singleton == null)
        {
            return null;
        }


        if (Application.platform == RuntimePlatform.IPhonePlayer)
        {

        }
        else if (Application.platform == RuntimePlatform.Android)
        {
            if (singleton.OnAndroidAmazonAppStore)
            {
                return urlStoreAmazon;
            }
            else if (singleton.OnAndroidGooglePlay)
            {
                return urlStoreGooglePlay;
            }
            else
            {
                return urlStoreGeneric;
            }
        }

        return urlStoreGeneric;
    }

    /// <summary>
    /// Set only by the billing supported/not supported events; while false, Purchase and
    /// GetPurchaseInfo call init instead of talking to the store.
    /// </summary>
    private bool googlePlayEnabled = false;
    /// <summary>
    /// A request parked until billing init succeeds; googlePlayPostInitPurchase tells the replay
    /// whether to buy or only fetch info. Reset to Unknown after the replay.
    /// </summary>
    private IAPTypes googlePlayPostInitType = IAPTypes.Unknown;
    private bool googlePlayPostInitPurchase;
    /// <summary>
    /// True while RestorePurchases' inventory query is outstanding, so the inventory reply grants
    /// owned items without sending a PurchaseInfoRetrieved or error message.
    /// </summary>
    private bool googlePlayRestoringPurchases;

    private string googlePlayPurchaseID_SmallGKBag = "sku.jonesonfire_googleplay.smallgkbag";
    private string googlePlayPurchaseID_MediumGKBag = "sku.jonesonfire_googleplay.mediumgkbag";
    private string googlePlayPurchaseID_LargeGKBag = "sku.jonesonfire_googleplay.largegkbag";
    private string googlePlayPurchaseID_KittyDoubler = "sku.jonesonfire_googleplay.kittydoubler";
    private string googlePlayPurchaseID_NineLives = "sku.jonesonfire_googleplay.ninelives";

    private string googlePlay_PublicKey = "YOUR_GOOGLE_PLAY_PUBLIC_KEY";
    /// <summary>
    /// Filled from the billing-not-supported error and appended to the failure reason sent by
    /// Error_NoPurchasingAuthority.
    /// </summary>
    private string googlePlayDisabledReason = string.Empty;



    private bool onAndroidAmazonAppStore = false;
    public bool OnAndroidAmazonAppStore
    {
        get
        {
            return onAndroidAmazonAppStore;
        }
    }

    /// <summary>
    /// With these initial values and no setter, OnAndroidGooglePlay is true and the Amazon flag
    /// false, so the Google Play branches throughout the class are the ones that run.
    /// </summary>
    private bool onAndroidGooglePlay = true;
    public bool OnAndroidGooglePlay
    {
        get
        {
            return onAndroidGooglePlay;
        }
    }


    /// <summary>
    /// Registers this instance as the static singleton that GetStoreURL and other scripts reach; a
    /// later instance's Awake replaces it.
    /// </summary>
    void Awake()
    {
        singleton = this;

        if (OnAndroidAmazonAppStore)
        {
            print("Build Target: Amazon");
        }
        else if (OnAndroidGooglePlay)
        {
            print("Build Target: GooglePlay");
        }
        else
        {
            print("Build Target: Android");
        }
    }

    /// <summary>
    /// Subscribes to the static GoogleIAB events; OnDisable removes the same handlers so a disabled
    /// or destroyed manager is no longer called by them.
    /// </summary>
    void OnEnable()
    {
        if (OnAndroidGooglePlay)
        {
            GoogleIABManager.billingSupportedEvent += GooglePlayBillingSupportedEvent;
            GoogleIABManager.billingNotSupportedEvent += GooglePlayBillingNotSupportedEvent;
            GoogleIABManager.queryInventorySucceededEvent += GooglePlayQueryInventorySucceededEvent;
            GoogleIABManager.queryInventoryFailedEvent += GooglePlayQueryInventoryFailedEvent;
            GoogleIABManager.purchaseSucceededEvent += GooglePlayPurchaseSucceededEvent;
            GoogleIABManager.purchaseFailedEvent += GooglePlayPurchaseFailedEvent;
            GoogleIABManager.consumePurchaseSucceededEvent += GooglePlayConsumePurchaseSucceededEvent;
            GoogleIABManager.consumePurchaseFailedEvent += GooglePlayConsumePurchaseFailedEvent;
        }
    }

    void OnDisable()
    {
        if (OnAndroidGooglePlay)
        {
            GoogleIABManager.billingSupportedEvent -= GooglePlayBillingSupportedEvent;
            GoogleIABManager.billingNotSupportedEvent -= GooglePlayBillingNotSupportedEvent;
            GoogleIABManager.queryInventorySucceededEvent -= GooglePlayQueryInventorySucceededEvent;
            GoogleIABManager.queryInventoryFailedEvent -= GooglePlayQueryInventoryFailedEvent;
            GoogleIABManager.purchaseSucceededEvent -= GooglePlayPurchaseSucceededEvent;
            GoogleIABManager.purchaseFailedEvent -= GooglePlayPurchaseFailedEvent;
            GoogleIABManager.consumePurchaseSucceededEvent -= GooglePlayConsumePurchaseSucceededEvent;
            GoogleIABManager.consumePurchaseFailedEvent -= GooglePlayConsumePurchaseFailedEvent;
        }
    }


    /// <summary>
    /// Each reply method has the same shape: nothing is sent if no request is pending, otherwise
    /// one message goes to the pending target and the target is cleared, which unblocks the next
    /// request.
    /// </summary>
    private void PurchaseInfoRetrieved(IAPInfo purchaseInfo)
    {
        if (curPurchaseResponseTarget == null)
        {
            return;
        }

        curPurchaseResponseTarget.SendMessage("PurchaseInfoRetrieved", purchaseInfo);
        curPurchaseResponseTarget = null;
    }

    /// <summary>
    /// Applies the reward for a completed purchase before telling the caller, so game state is
    /// already updated when the caller's PurchaseSucceeded handler runs.
    /// </summary>
    private void PurchaseSucceeded(IAPTypes purchaseType)
    {
        MetricsManager.Singleton.BoughtIAP(purchaseType);

        if (purchaseType == IAPTypes.SmallGKBag)
        {
            MetricsManager.Singleton.BoughtGK(IAPManager.StoreSmallGKBagSize);

            ScoreManager.Singleton.AddPurchasedGoldenKittyCredits(IAPManager.StoreSmallGKBagSize);

            EtceteraAndroid.showAlert("Thank you!", "Added one Small Bag of GK to your total.", "OK");
        }
        else if (purchaseType == IAPTypes.MediumGKBag)
        {
            MetricsManager.Singleton.BoughtGK(IAPManager.StoreMediumGKBagSize);

            ScoreManager.Singleton.AddPurchasedGoldenKittyCredits(IAPManager.StoreMediumGKBagSize);

            EtceteraAndroid.showAlert("Thank you!", "Added one Medium Bag of GK to your total.", "OK");
        }
        else if (purchaseType == IAPTypes.LargeGKBag)
        {
            MetricsManager.Singleton.BoughtGK(IAPManager.StoreLargeGKBagSize);

            ScoreManager.Singleton.AddPurchasedGoldenKittyCredits(IAPManager.StoreLargeGKBagSize);

            EtceteraAndroid.showAlert("Thank you!", "Added one Large Bag of GK to your total.", "OK");
        }
        else if (purchaseType == IAPTypes.KittyDoubler)
        {
            // Kitty Doubler and Nine Lives are one-time unlocks stored as flags; the inventory
            // handler checks these flags so a restore does not re-announce an unlock already held.
            GameStateManager.Singleton.HasKittyDoubler = true;

            EtceteraAndroid.showAlert("Thank you!", "Enabled the Kitty Doubler.", "OK");
        }
        else if (purchaseType == IAPTypes.NineLives)
        {
            GameStateManager.Singleton.HasNineLives = true;

            EtceteraAndroid.showAlert("Thank you!", "Nine Lives unlocked. Will be enabled once you complete the current run.", "OK");
        }
        else if (purchaseType == IAPTypes.Unknown)
        {
            ScoreManager.Singleton.AddPurchasedGoldenKittyCredits(IAPManager.StoreLargeGKBagSize);
        }


        // Inventory restores clear the target before calling this method, so only the game state
        // changes and the alert happen for them, with no message to a caller.
        if (curPurchaseResponseTarget == null)
        {
            return;
        }

        curPurchaseResponseTarget.SendMessage("PurchaseSucceeded", purchaseType);
        curPurchaseResponseTarget = null;
    }

    private void PurchaseFailed(string reason)
    {
        if (curPurchaseResponseTarget == null)
        {
            return;
        }

        curPurchaseResponseTarget.SendMessage("PurchaseFailed", reason);
        curPurchaseResponseTarget = null;
    }

    private void PurchaseCancelled(string reason)
    {
        if (curPurchaseResponseTarget == null)
        {
            return;
        }

        curPurchaseResponseTarget.SendMessage("PurchaseCancelled", reason);
        curPurchaseResponseTarget = null;
    }


    /// <summary>
    /// Sends the failure as PurchaseFailed; the reason stays empty unless the Google Play flag is
    /// set.
    /// </summary>
    private void Error_NoPurchasingAuthority()
    {
        if (curPurchaseResponseTarget == null)
        {
            return;
        }

        string reason = string.Empty;

        if (OnAndroidGooglePlay) 
        {
            reason = "Google Play Disabled: " + googlePlayDisabledReason;
        }

        curPurchaseResponseTarget.SendMessage("PurchaseFailed", reason);
        curPurchaseResponseTarget = null;
    }

    /// <summary>
    /// Sent for a failed inventory query or an empty SKU list; the earlier empty assignment is
    /// overwritten by the fixed text.
    /// </summary>
    private void Error_Nonspecific()
    {
        if (curPurchaseResponseTarget == null)
        {
            return;
        }

        string reason = string.Empty;

        reason = "Query failed. Please try again later.";

        curPurchaseResponseTarget.SendMessage("PurchaseFailed", reason);
        curPurchaseResponseTarget = null;
    }


    /// <summary>
    /// The single pending requester. Non-null means a request is in flight, and both public request
    /// methods refuse new calls until a reply clears it.
    /// </summary>
    private GameObject curPurchaseResponseTarget = null;

    /// <summary>
    /// Asks the store for the details of one product; the answer arrives later through
    /// GooglePlayQueryInventorySucceededEvent, which sends PurchaseInfoRetrieved to the target.
    /// </summary>
    public void GetPurchaseInfo(IAPTypes purchaseType, GameObject purchaseResponseTarget)
    {
        if (purchaseResponseTarget == null)
        {
            print("Purchase Early Fail");
            return;
        }

        // Only one outstanding request is allowed, because every reply is routed to the single
        // curPurchaseResponseTarget.
        if (curPurchaseResponseTarget != null)
        {
            print("Purchase Early Fail - ALREADY PURCHASING");
            return;
        }


        curPurchaseResponseTarget = purchaseResponseTarget;

        Debug.Log("Getting Info For: " + purchaseType.ToString());


        if (OnAndroidGooglePlay)
        {
            // Clears any leftover restore flag so the coming inventory reply is treated as an info
            // request and reaches the caller.
            googlePlayRestoringPurchases = false;

            // The target stays set while init runs, so other requests are refused until the
            // billing event replays this one.
            if (!googlePlayEnabled)
            {
                googlePlayPostInitType = purchaseType;
                googlePlayPostInitPurchase = false;

                GoogleIAB.init(googlePlay_PublicKey);
                return;
            }
        }


        // Queries a single SKU; the success handler reads skus[0], so the reply maps back to this
        // product type.
        if (purchaseType == IAPTypes.SmallGKBag)
        {
            if (OnAndroidGooglePlay)
            {
                string[] skus = { googlePlayPurchaseID_SmallGKBag };
                GoogleIAB.queryInventory(skus);
            }
        }
        else if (purchaseType == IAPTypes.MediumGKBag)
        {
            if (OnAndroidGooglePlay)
            {
                string[] skus = { googlePlayPurchaseID_MediumGKBag };
                GoogleIAB.queryInventory(skus);
            }
        }
        else if (purchaseType == IAPTypes.LargeGKBag)
        {
            if (OnAndroidGooglePlay)
            {
                string[] skus = { googlePlayPurchaseID_LargeGKBag };
                GoogleIAB.queryInventory(skus);
            }
        }
        else if (purchaseType == IAPTypes.KittyDoubler)
        {
            if (OnAndroidGooglePlay)
            {
                string[] skus = { googlePlayPurchaseID_KittyDoubler };
                GoogleIAB.queryInventory(skus);
            }
        }
        else if (purchaseType == IAPTypes.NineLives)
        {
            if (OnAndroidGooglePlay)
            {
                string[] skus = { googlePlayPurchaseID_NineLives };
                GoogleIAB.queryInventory(skus);
            }
        }
    }


    /// <summary>
    /// Same gating and deferred-init path as GetPurchaseInfo, but it starts a store purchase; the
    /// result arrives through the purchase succeeded or failed events.
    /// </summary>
    public void Purchase(IAPTypes purchaseType, GameObject purchaseResponseTarget)
    {
        if (purchaseResponseTarget == null)
        {
            return;
        }

        if (curPurchaseResponseTarget != null)
        {
            return;
        }

        curPurchaseResponseTarget = purchaseResponseTarget;

        if (OnAndroidGooglePlay)
        {
            googlePlayRestoringPurchases = false;

            if (!googlePlayEnabled)
            {
                googlePlayPostInitType = purchaseType;
                googlePlayPostInitPurchase = true;

                GoogleIAB.init(googlePlay_PublicKey);
                return;
            }
        }


        // Only the store call is made here; credits and unlocks are applied when
        // GooglePlayPurchaseSucceededEvent fires.
        if (purchaseType == IAPTypes.SmallGKBag)
        {
            if (OnAndroidGooglePlay)
            {
                GoogleIAB.purchaseProduct(googlePlayPurchaseID_SmallGKBag);
            }
        }
        else if (purchaseType == IAPTypes.MediumGKBag)
        {
            if (OnAndroidGooglePlay)
            {
                GoogleIAB.purchaseProduct(googlePlayPurchaseID_MediumGKBag);
            }
        }
        else if (purchaseType == IAPTypes.LargeGKBag)
        {
            if (OnAndroidGooglePlay)
            {
                GoogleIAB.purchaseProduct(googlePlayPurchaseID_LargeGKBag);
            }
        }
        else if (purchaseType == IAPTypes.KittyDoubler)
        {
            if (OnAndroidGooglePlay)
            {
                GoogleIAB.purchaseProduct(googlePlayPurchaseID_KittyDoubler);
            }
        }
        else if (purchaseType == IAPTypes.NineLives)
        {
            if (OnAndroidGooglePlay)
            {
                GoogleIAB.purchaseProduct(googlePlayPurchaseID_NineLives);
            }
        }
    }


    /// <summary>
    /// Re-grants the one-time unlocks by querying inventory for them; it does nothing until billing
    /// init has succeeded, and it does not set a response target.
    /// </summary>
    public void RestorePurchases()
    {
        
       if (googlePlayEnabled)
       {
            googlePlayRestoringPurchases = true;

            string [] skus = { googlePlayPurchaseID_NineLives, googlePlayPurchaseID_KittyDoubler };
            GoogleIAB.queryInventory(skus);
       }
    }


    //- Google Play
    
    private void GooglePlayBillingSupportedEvent()
    {
        // Marks billing usable and replays the request parked by Purchase or GetPurchaseInfo.
        if (!OnAndroidGooglePlay)
        {
            return;
        }

        googlePlayEnabled = true;

        // The target must be cleared before the replay, or the replayed call would hit its own
        // "already purchasing" guard; if no type was parked, the saved target is simply dropped
        // here.
        GameObject tempPurchaseResponseTarget = curPurchaseResponseTarget;
        curPurchaseResponseTarget = null;
        if (googlePlayPostInitType != IAPTypes.Unknown)
        {
            if (googlePlayPostInitPurchase)
            {
                Purchase(googlePlayPostInitType, tempPurchaseResponseTarget);
            }
            else
            {
                GetPurchaseInfo(googlePlayPostInitType, tempPurchaseResponseTarget);
            }

            
            // Reset after the replay; with billing enabled, the replayed call no longer writes the
            // parked fields.
            googlePlayPostInitType = IAPTypes.Unknown;
        }
    }

    /// <summary>
    /// Stores the error for the failure text and answers the pending request with PurchaseFailed.
    /// </summary>
    private void GooglePlayBillingNotSupportedEvent(string error)
    {
        if (!OnAndroidGooglePlay)
        {
            return;
        }

        googlePlayDisabledReason = error;

        googlePlayEnabled = false;
        Error_NoPurchasingAuthority();
    }

    /// <summary>
    /// Handles replies both to info requests and to restores. Owned purchases are processed first,
    /// and then, unless a restore is running, the first returned SKU becomes the info sent to the
    /// caller.
    /// </summary>
    private void GooglePlayQueryInventorySucceededEvent(System.Collections.Generic.List<GooglePurchase> purchases, System.Collections.Generic.List<GoogleSkuInfo> skus)
    {
        if (!OnAndroidGooglePlay)
        {
            return;
        }

        foreach (GooglePurchase purchase in purchases)
        {
            if (purchase.purchaseState == GooglePurchase.GooglePurchaseState.Purchased)
            {
                if (purchase.productId == googlePlayPurchaseID_KittyDoubler)
                {
                    if (!GameStateManager.Singleton.HasKittyDoubler)
                    {
                        // The pending target is stashed and cleared so PurchaseSucceeded grants
                        // the unlock without sending a message, then restored so the info reply
                        // below still reaches the caller.
                        GameObject tempPurchaseResponseTarget = curPurchaseResponseTarget;
                        curPurchaseResponseTarget = null;
                        PurchaseSucceeded(IAPTypes.KittyDoubler);
                        curPurchaseResponseTarget = tempPurchaseResponseTarget;
                    }
                }
                else if (purchase.productId == googlePlayPurchaseID_NineLives)
                {
                    if (!GameStateManager.Singleton.HasNineLives)
                    {
                        GameObject tempPurchaseResponseTarget = curPurchaseResponseTarget;
	                    curPurchaseResponseTarget = null;
	                    PurchaseSucceeded(IAPTypes.NineLives);
	                    curPurchaseResponseTarget = tempPurchaseResponseTarget;
                    }
                }
                else
                {
                    // Any other owned product is handed back to the store to consume, so it no
                    // longer shows as owned.
                    GoogleIAB.consumeProduct(purchase.productId);
                }
            }
        }

        if (!googlePlayRestoringPurchases)
        {
            if (skus.Count > 0)
            {
                // Example: a reply whose first SKU matches googlePlayPurchaseID_MediumGKBag yields
                // MediumGKBag; an unmatched ID still produces an IAPInfo, with type Unknown.
                IAPTypes newType = IAPTypes.Unknown;

                if (skus[0].productId == googlePlayPurchaseID_SmallGKBag)
                {
                    newType = IAPTypes.SmallGKBag;
                }
                else if (skus[0].productId == googlePlayPurchaseID_MediumGKBag)
                {
                    newType = IAPTypes.MediumGKBag;
                }
                else if (skus[0].productId == googlePlayPurchaseID_LargeGKBag)
                {
                    newType = IAPTypes.LargeGKBag;
                }
                else if (skus[0].productId == googlePlayPurchaseID_KittyDoubler)
                {
                    newType = IAPTypes.KittyDoubler;
                }
                else if (skus[0].productId == googlePlayPurchaseID_NineLives)
                {
                    newType = IAPTypes.NineLives;
                }

                IAPInfo purchaseInfo = new IAPInfo(newType, skus[0].title, skus[0].description, skus[0].price);
                PurchaseInfoRetrieved(purchaseInfo);
            }
            else
            {
                // An empty SKU list, for example an ID the store does not know, is reported to the
                // caller as a PurchaseFailed with the generic retry message.
                Error_Nonspecific();
            }

        }
        // Cleared after every reply, so a finished restore never suppresses a later info reply.
        googlePlayRestoringPurchases = false;
    }

    /// <summary>
    /// Ends any restore and answers the pending request with the generic failure.
    /// </summary>
    private void GooglePlayQueryInventoryFailedEvent(string error)
    {
        if (!OnAndroidGooglePlay)
        {
            return;
        }

        googlePlayRestoringPurchases = false;
        Error_Nonspecific();
    }

    private void GooglePlayPurchaseSucceededEvent(GooglePurchase purchase)
    {
        if (!OnAndroidGooglePlay)
        {
            return;
        }

        // The bags are consumed right away so they can be bought again; the two unlocks are left
        // unconsumed, so they stay in the inventory that RestorePurchases queries.
        if (purchase.productId == googlePlayPurchaseID_SmallGKBag)
        {
            GoogleIAB.consumeProduct(googlePlayPurchaseID_SmallGKBag);
            PurchaseSucceeded(IAPTypes.SmallGKBag);
        }
        else if (purchase.productId == googlePlayPurchaseID_MediumGKBag)
        {
            GoogleIAB.consumeProduct(googlePlayPurchaseID_MediumGKBag);
            PurchaseSucceeded(IAPTypes.MediumGKBag);
        }
        else if (purchase.productId == googlePlayPurchaseID_LargeGKBag)
        {
            GoogleIAB.consumeProduct(googlePlayPurchaseID_LargeGKBag);
            PurchaseSucceeded(IAPTypes.LargeGKBag);
        }
        else if (purchase.productId == googlePlayPurchaseID_KittyDoubler)
        {
            PurchaseSucceeded(IAPTypes.KittyDoubler);
        }
        else if (purchase.productId == googlePlayPurchaseID_NineLives)
        {
            PurchaseSucceeded(IAPTypes.NineLives);
        }
        else
        {
            PurchaseSucceeded(IAPTypes.Unknown);
        }

    }

    private void GooglePlayPurchaseFailedEvent(string error)
    {
        if (!OnAndroidGooglePlay)
        {
            return;
        }

        PurchaseFailed(error);
    }

    /// <summary>
    /// The consume result events only pass the platform check; consumption results are not reported
    /// to the caller.
    /// </summary>
    private void GooglePlayConsumePurchaseSucceededEvent(GooglePurchase purchase)
    {
        if (!OnAndroidGooglePlay)
        {
            return;
        }
    }

    private void GooglePlayConsumePurchaseFailedEvent(string error)
    {
        if (!OnAndroidGooglePlay)
        {
            return;
        }
    }

}
