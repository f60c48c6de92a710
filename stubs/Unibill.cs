// Stand-in for the Unibill billing plug-in. It is not the real plug-in: currency balances live in
// PlayerPrefs, and a purchase never goes through by itself (initiatePurchase answers unpaid unless
// a test paid for it).
using System;
using UnityEngine;

public class PurchasableItem
{
    public PurchasableItem(string id) { Id = id; }

    public string Id { get; private set; }
}

public static class Unibiller
{
    public static event Action<bool> onBillerReady;
    public static event Action<PurchasableItem> onPurchaseComplete;
    public static event Action<PurchasableItem> onPurchaseFailed;

    static Unibiller()
    {
        Host.Resetting += () =>
        {
            onBillerReady = null;
            onPurchaseComplete = null;
            onPurchaseFailed = null;
            paidCurrency = null;
        };
    }

    private static string Key(string currency) { return "Unibill.currency." + currency; }

    // Ready at once, with success.
    public static void Initialise()
    {
        if (onBillerReady != null)
            onBillerReady(true);
    }

    public static int GetCurrencyBalance(string currency)
    {
        return PlayerPrefs.GetInt(Key(currency));
    }

    public static void CreditBalance(string currency, int amount)
    {
        PlayerPrefs.SetInt(Key(currency), GetCurrencyBalance(currency) + amount);
    }

    // False and no change when the balance is short.
    public static bool DebitBalance(string currency, int amount)
    {
        int balance = GetCurrencyBalance(currency);
        if (balance < amount)
            return false;
        PlayerPrefs.SetInt(Key(currency), balance - amount);
        return true;
    }

    private static string paidCurrency;
    private static int paidAmount;

    // No payment is made here: the purchase fails, unless a test paid for it with PayNextPurchase.
    public static void initiatePurchase(string itemId)
    {
        if (paidCurrency != null)
        {
            CreditBalance(paidCurrency, paidAmount);
            paidCurrency = null;
            if (onPurchaseComplete != null)
                onPurchaseComplete(new PurchasableItem(itemId));
            return;
        }
        Debug.Log("Unibill: purchase of " + itemId + " not paid");
        if (onPurchaseFailed != null)
            onPurchaseFailed(new PurchasableItem(itemId));
    }

    // Only tests call this: it stands for a payment the test makes for the next purchase, which
    // credits the pack's currency before onPurchaseComplete.
    public static void PayNextPurchase(string currency, int amount)
    {
        paidCurrency = currency;
        paidAmount = amount;
    }
}
