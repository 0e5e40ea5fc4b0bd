// Stand-in for the Google Play billing plug-in. Nobody pays here: purchaseProduct logs the request
// and that it was not paid, and nothing in the game or in this stand-in raises
// purchaseSucceededEvent.
using System;
using UnityEngine;

public static class GoogleIAB
{
    public static event Action<GooglePurchase> purchaseSucceededEvent;

    public static void purchaseProduct(string sku) => Debug.Log("Billing: purchase of " + sku + " not paid");

    internal static void Reset() => purchaseSucceededEvent = null;
}

public class GooglePurchase
{
    public string productId;
}
