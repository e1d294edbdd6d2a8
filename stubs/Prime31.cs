// Stand-in for the Prime31 billing plug-ins (Google Play: GoogleIAB, GoogleIABManager,
// GooglePurchase, GoogleSkuInfo; Amazon: AmazonIAP, AmazonIAPManager, AmazonReceipt) and
// Prime31.MonoBehaviourGUI. There is no store here, so it answers unpaid: a purchase fails with an
// error saying it was not paid, an inventory or purchase-updates query succeeds with nothing
// owned. Answers come a second later, never inside the call. The key is taken as given and
// checked by nothing. The events are public static delegates, so a test can play a store.
using System;
using System.Collections.Generic;
using UnityEngine;

namespace Prime31
{
	public class MonoBehaviourGUI : MonoBehaviour { }
}

public class GooglePurchase
{
	public string productId;
}

public class GoogleSkuInfo { }

public static class GoogleIABManager
{
	public static Action<List<GooglePurchase>, List<GoogleSkuInfo>> queryInventorySucceededEvent;
	public static Action<string> queryInventoryFailedEvent;
	public static Action<GooglePurchase> purchaseSucceededEvent;
	public static Action<string> purchaseFailedEvent;
}

public static class GoogleIAB
{
	internal const float answerDelay = 1f;

	public static void init(string publicKey) { }

	public static void queryInventory(string[] skus)
	{
		Host.Later(answerDelay, () => { if (GoogleIABManager.queryInventorySucceededEvent != null) GoogleIABManager.queryInventorySucceededEvent(new List<GooglePurchase>(), new List<GoogleSkuInfo>()); });
	}

	public static void purchaseProduct(string sku, string developerPayload)
	{
		Host.Later(answerDelay, () => { if (GoogleIABManager.purchaseFailedEvent != null) GoogleIABManager.purchaseFailedEvent("Purchase of " + sku + " not paid: there is no store here"); });
	}
}

public class AmazonReceipt
{
	public string sku;
}

public static class AmazonIAPManager
{
	public static Action<List<string>, List<AmazonReceipt>> purchaseUpdatesRequestSuccessfulEvent;
	public static Action purchaseUpdatesRequestFailedEvent;
	public static Action<AmazonReceipt> purchaseSuccessfulEvent;
	public static Action<string> purchaseFailedEvent;
}

public static class AmazonIAP
{
	public static void initiateItemDataRequest(string[] skus) { }

	public static void initiatePurchaseRequest(string sku)
	{
		Host.Later(GoogleIAB.answerDelay, () => { if (AmazonIAPManager.purchaseFailedEvent != null) AmazonIAPManager.purchaseFailedEvent("Purchase of " + sku + " not paid: there is no store here"); });
	}

	public static void initiatePurchaseUpdatesRequest()
	{
		Host.Later(GoogleIAB.answerDelay, () => { if (AmazonIAPManager.purchaseUpdatesRequestSuccessfulEvent != null) AmazonIAPManager.purchaseUpdatesRequestSuccessfulEvent(new List<string>(), new List<AmazonReceipt>()); });
	}
}
