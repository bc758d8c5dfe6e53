// Stand-in for Prime31's Google in-app billing plug-in (GoogleIAB, GoogleIABManager, GooglePurchase,
// GoogleSkuInfo). Billing answers unpaid: nothing is ever bought or granted. Every purchase fails
// through purchaseFailedEvent, the inventory is empty, and there is nothing to consume. The events
// are raised inside the player loop.
using System;
using System.Collections.Generic;
using UnityEngine;

public class GoogleIAB
{
    /// <summary>Google Play's error answer code.</summary>
    const int ResponseError = 6;

    public static void init(string publicKey)
    {
        // The public key is ignored and billing is always reported as supported, with no check of
        // the device; the real plug-in asks Google Play and can raise billingNotSupportedEvent
        // instead, which never happens here.
        PlayerLoop.Post(GoogleIABManager.RaiseBillingSupported);
    }

    public static void queryInventory(string[] skus)
    {
        PlayerLoop.Post(() => GoogleIABManager.RaiseQueryInventorySucceeded(new List<GooglePurchase>(), new List<GoogleSkuInfo>()));
    }

    public static void purchaseProduct(string sku)
    {
        PlayerLoop.Post(() => GoogleIABManager.RaisePurchaseFailed("Purchase of " + sku + " not paid: no payment service here", ResponseError));
    }

    public static void consumeProduct(string sku)
    {
        PlayerLoop.Post(() => GoogleIABManager.RaiseConsumePurchaseFailed("Nothing to consume: " + sku + " was not bought"));
    }
}

#pragma warning disable 0067 // events the stand-in never raises
public static class GoogleIABManager
{
    public static event Action billingSupportedEvent;
    public static event Action<string> billingNotSupportedEvent;
    public static event Action<List<GooglePurchase>, List<GoogleSkuInfo>> queryInventorySucceededEvent;
    public static event Action<string> queryInventoryFailedEvent;
    public static event Action<string, string> purchaseCompleteAwaitingVerificationEvent;
    public static event Action<GooglePurchase> purchaseSucceededEvent;
    public static event Action<string, int> purchaseFailedEvent;
    public static event Action<GooglePurchase> consumePurchaseSucceededEvent;
    public static event Action<string> consumePurchaseFailedEvent;

    internal static void RaiseBillingSupported()
    {
        if (billingSupportedEvent != null) billingSupportedEvent();
    }

    internal static void RaiseQueryInventorySucceeded(List<GooglePurchase> purchases, List<GoogleSkuInfo> skus)
    {
        if (queryInventorySucceededEvent != null) queryInventorySucceededEvent(purchases, skus);
    }

    internal static void RaisePurchaseFailed(string error, int response)
    {
        if (purchaseFailedEvent != null) purchaseFailedEvent(error, response);
    }

    internal static void RaiseConsumePurchaseFailed(string error)
    {
        if (consumePurchaseFailedEvent != null) consumePurchaseFailedEvent(error);
    }
}

public class GooglePurchase
{
    public string productId { get; private set; }
    public string purchaseToken { get; private set; }
    public string signature { get; private set; }

    public override string ToString()
    {
        return "<GooglePurchase> productId: " + productId;
    }
}

public class GoogleSkuInfo
{
    public string productId { get; private set; }

    public override string ToString()
    {
        return "<GoogleSkuInfo> productId: " + productId;
    }
}
