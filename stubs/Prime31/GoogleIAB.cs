// Stand-in for Prime31's Google Play billing plug-in: answers as a device on which nothing was ever paid.
// Billing is supported, inventory holds no purchases, every purchase fails.
// The product details come from the stand-in store's listing of the game's five products below.
// Only a test's own call may mark a product paid or make billing unsupported.
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

/// <summary>
/// Carries only the product id and state; Prime31's purchase also holds the order id, purchase
/// token, signature, purchase time and payload.
/// </summary>
public class GooglePurchase
{
    public enum GooglePurchaseState
    {
        Purchased,
        Canceled,
        Refunded,
    }

    public string productId;
    public GooglePurchaseState purchaseState;
}

public class GoogleSkuInfo
{
    public string productId;
    public string title;
    public string description;
    public string price;
}

public static class GoogleIABManager
{
#pragma warning disable 67
    public static event Action billingSupportedEvent;
    public static event Action<string> billingNotSupportedEvent;
    public static event Action<List<GooglePurchase>, List<GoogleSkuInfo>> queryInventorySucceededEvent;
    public static event Action<string> queryInventoryFailedEvent;
    public static event Action<GooglePurchase> purchaseSucceededEvent;
    public static event Action<string> purchaseFailedEvent;
    public static event Action<GooglePurchase> consumePurchaseSucceededEvent;
    public static event Action<string> consumePurchaseFailedEvent;
#pragma warning restore 67

    internal static void BillingSupported()
    {
        if (billingSupportedEvent != null) billingSupportedEvent();
    }

    internal static void BillingNotSupported(string error)
    {
        if (billingNotSupportedEvent != null) billingNotSupportedEvent(error);
    }

    internal static void QueryInventorySucceeded(List<GooglePurchase> purchases, List<GoogleSkuInfo> skus)
    {
        if (queryInventorySucceededEvent != null) queryInventorySucceededEvent(purchases, skus);
    }

    internal static void PurchaseSucceeded(GooglePurchase purchase)
    {
        if (purchaseSucceededEvent != null) purchaseSucceededEvent(purchase);
    }

    internal static void PurchaseFailed(string error)
    {
        if (purchaseFailedEvent != null) purchaseFailedEvent(error);
    }

    internal static void ConsumeSucceeded(GooglePurchase purchase)
    {
        if (consumePurchaseSucceededEvent != null) consumePurchaseSucceededEvent(purchase);
    }

    internal static void ConsumeFailed(string error)
    {
        if (consumePurchaseFailedEvent != null) consumePurchaseFailedEvent(error);
    }
}

public static class GoogleIAB
{
    public const string UnpaidReason = "Payment declined: no payment method on this device.";
    public const float AnswerTime = 0.5f;

    // the stand-in store's listing
    static readonly Dictionary<string, GoogleSkuInfo> listing = new[]
    {
        new GoogleSkuInfo { productId = "sku.jonesonfire_googleplay.smallgkbag", title = "Small Bag of GK", description = "A bag of " + IAPManager.StoreSmallGKBagSize + " GK.", price = "$0.99" },
        new GoogleSkuInfo { productId = "sku.jonesonfire_googleplay.mediumgkbag", title = "Medium Bag of GK", description = "A bag of " + IAPManager.StoreMediumGKBagSize + " GK.", price = "$3.99" },
        new GoogleSkuInfo { productId = "sku.jonesonfire_googleplay.largegkbag", title = "Large Bag of GK", description = "A bag of " + IAPManager.StoreLargeGKBagSize + " GK.", price = "$9.99" },
        new GoogleSkuInfo { productId = "sku.jonesonfire_googleplay.kittydoubler", title = "Kitty Doubler", description = "Doubles the reward for every rescued kitty.", price = "$2.99" },
        new GoogleSkuInfo { productId = "sku.jonesonfire_googleplay.ninelives", title = "Nine Lives", description = "Start every run with 9 lives.", price = "$2.99" },
    }.ToDictionary(info => info.productId);
    static readonly HashSet<string> paid = new HashSet<string>();
    static readonly HashSet<string> owned = new HashSet<string>();
    static string notSupportedReason;

    static GooglePurchase Purchased(string sku)
    {
        return new GooglePurchase { productId = sku, purchaseState = GooglePurchase.GooglePurchaseState.Purchased };
    }

    internal static void Reset()
    {
        paid.Clear();
        owned.Clear();
        notSupportedReason = null;
    }

    // Test use only: billing on this device is not supported, for this reason.
    public static void SetBillingNotSupported(string reason)
    {
        notSupportedReason = reason;
    }

    // Test use only: the next purchase of this product is paid.
    public static void MarkPaid(string productId)
    {
        paid.Add(productId);
    }

    /// <summary>
    /// The public key is ignored; the plug-in uses it to check purchase signatures.
    /// </summary>
    public static void init(string publicKey)
    {
        Debug.Log("[billing] init");
        string reason = notSupportedReason;
        if (reason != null)
        {
            Host.Later(() => GoogleIABManager.BillingNotSupported(reason), AnswerTime);
        }
        else
        {
            Host.Later(GoogleIABManager.BillingSupported, AnswerTime);
        }
    }

    public static void queryInventory(string[] skus)
    {
        Debug.Log("[billing] query inventory " + string.Join(", ", skus));
        List<GooglePurchase> purchases = skus.Where(owned.Contains).Select(Purchased).ToList();
        List<GoogleSkuInfo> infos = skus.Where(listing.ContainsKey).Select(s => listing[s]).ToList();
        Host.Later(() => GoogleIABManager.QueryInventorySucceeded(purchases, infos), AnswerTime);
    }

    /// <summary>
    /// No Google Play purchase screen opens; the answer simply arrives after AnswerTime with no
    /// user action.
    /// </summary>
    public static void purchaseProduct(string sku)
    {
        Debug.Log("[billing] purchase " + sku);
        if (paid.Remove(sku))
        {
            owned.Add(sku);
            GooglePurchase purchase = Purchased(sku);
            Host.Later(() => GoogleIABManager.PurchaseSucceeded(purchase), AnswerTime);
        }
        else
        {
            Host.Later(() => GoogleIABManager.PurchaseFailed(UnpaidReason), AnswerTime);
        }
    }

    public static void consumeProduct(string sku)
    {
        Debug.Log("[billing] consume " + sku);
        if (owned.Remove(sku))
        {
            GooglePurchase purchase = Purchased(sku);
            Host.Later(() => GoogleIABManager.ConsumeSucceeded(purchase), AnswerTime);
        }
        else
        {
            Host.Later(() => GoogleIABManager.ConsumeFailed("Item not owned: " + sku), AnswerTime);
        }
    }
}
