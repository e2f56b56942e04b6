// Stand-in of the store's billing service (not the store): the calls and events the game's IAManager uses.
// No money is taken and nothing is bought: every purchase answers unpaid (purchaseFailedEvent). Only a test's
// own call to AnswerPaidForTest makes the next purchase answer paid, as the store does after a payment.
using System;
using System.Collections.Generic;

public static class BillingService
{
    public static event Action billingSupportedEvent;
    public static event Action<string> billingNotSupportedEvent;
    public static event Action<string> queryInventoryFailedEvent;
    public static event Action<string, string> purchaseCompleteAwaitingVerificationEvent;
    public static event Action<string, int> purchaseFailedEvent;
    public static event Action<string> consumePurchaseFailedEvent;

    /// <summary>The store's answer for a purchase the player did not pay.</summary>
    public const int RESULT_USER_CANCELED = 1;
    /// <summary>The store's answer for a product it does not sell.</summary>
    public const int RESULT_ITEM_UNAVAILABLE = 4;

    private static readonly HashSet<string> products = new HashSet<string>();
    private static bool paidOnce;

    /// <summary>
    /// Connects the game to the store with the products it sells; the store answers that billing works.
    /// </summary>
    public static void Init(string publicKey, string[] productIds)
    {
        products.Clear();
        products.UnionWith(productIds);
        if (billingSupportedEvent != null) billingSupportedEvent();
    }

    /// <summary>
    /// Buys one product: unpaid unless a test made this purchase paid; a product the store does not sell
    /// fails either way.
    /// </summary>
    public static void PurchaseProduct(string productId)
    {
        bool paid = paidOnce;
        paidOnce = false;
        if (!products.Contains(productId))
        {
            if (purchaseFailedEvent != null) purchaseFailedEvent("item unavailable: " + productId, RESULT_ITEM_UNAVAILABLE);
        }
        else if (!paid)
        {
            if (purchaseFailedEvent != null) purchaseFailedEvent("purchase not paid: " + productId, RESULT_USER_CANCELED);
        }
        else if (purchaseCompleteAwaitingVerificationEvent != null)
        {
            purchaseCompleteAwaitingVerificationEvent("{\"productId\":\"" + productId + "\",\"purchaseState\":0}", "");
        }
    }

    /// <summary>For tests only: the next purchase answers paid.</summary>
    public static void AnswerPaidForTest()
    {
        paidOnce = true;
    }
}
