/*
 * Routes in-app purchases and purchase restores to either Google Play billing or Amazon IAP,
 * depending on the static AirplaneStoreKitEventListener.amazon flag. Purchase starts a buy, and
 * RestorePurchases asks the store which products are owned. Both paths end in PurchaseSuccessful
 * or PurchaseFailed messages sent to the locks object, and a restore also reports RestoreFinished
 * or RestoreFailed to restoreNotify. Restore handlers subscribe on each call and remove themselves
 * on either outcome, so each restore reacts to one result. The locks object must be supplied
 * through ManagerSetLocks before any purchase or restore result arrives.
 */
using System.Collections.Generic;
using UnityEngine;

public class AirplaneStoreKitManager : Prime31.MonoBehaviourGUI
{
	/// <summary>
	/// Static, so every instance shares it. It is true from the start of an Amazon restore until
	/// that restore's first successful updates reply.
	/// </summary>
	private static bool amazonRestoreFirstPass;
	private GameObject restoreNotify;
	private GameObject locks;
	
	/// <summary>
	/// Product identifiers sent with each Google inventory query and each Amazon item data request.
	/// </summary>
	string[] skus = {
		"com.selrolin.airplane.p737",
		"com.selrolin.airplane.p747",
		"com.selrolin.airplane.p757",
		"com.selrolin.airplane.p767",
		"com.selrolin.airplane.p787",
		"com.selrolin.airplane.pa380",
		"com.selrolin.airplane.pa320",
		"com.selrolin.airplane.pa340",
		"com.selrolin.airplane.pdc10",
		"com.selrolin.airplane.phawker4000",
		"com.selrolin.airplane.c747",
		"com.selrolin.airplane.c767",
		"com.selrolin.airplane.ca380",
		"com.selrolin.airplane.ca340",
		"com.selrolin.airplane.cantonov",
		"com.selrolin.airplane.c5",
		"com.selrolin.airplane.c17",
		"com.selrolin.airplane.cdc10",
		"com.selrolin.airplane.chc130",
		"com.selrolin.airplane.cil76",
		"com.selrolin.airplane.mb2",
		"com.selrolin.airplane.mb52",
		"com.selrolin.airplane.mf4u",
		"com.selrolin.airplane.mf18",
		"com.selrolin.airplane.mharrier",
		"com.selrolin.airplane.mig29",
		"com.selrolin.airplane.mp38",
		"com.selrolin.airplane.mp51",
		"com.selrolin.airplane.mglobalhawk",
		"com.selrolin.airplane.mx45",
		"com.selrolin.airplane.dusk",
		"com.selrolin.airplane.fog",
		"com.selrolin.airplane.night",
		"com.selrolin.airplane.wind",
		"com.selrolin.airplane.storm",
		"com.selrolin.airplane.cargopack",
		"com.selrolin.airplane.passengerpack",
		"com.selrolin.airplane.militarypack"
	};
		
	#region Key
	
	/// <summary>
	/// Passed to GoogleIAB.init in Start when the Amazon flag is off.
	/// </summary>
	static string key = "YOUR_GOOGLE_PLAY_LICENSE_KEY";
	
	#endregion
	
	
	private void ManagerSetLocks(GameObject locks)
	{
		this.locks = locks;
	}
	
	/// <summary>
	/// Amazon purchase results are wired here once and are never unsubscribed. Google purchase
	/// results are not handled anywhere in this class.
	/// </summary>
	void Start()
	{
		if (!AirplaneStoreKitEventListener.amazon)
		{
			GoogleIAB.init(key);
		}
		else
		{
			AmazonIAPManager.purchaseSuccessfulEvent += purchaseSuccessfulEvent;
			AmazonIAPManager.purchaseFailedEvent += purchaseFailedEvent;
		}
	}
	
	/// <summary>
	/// restoreNotify is kept for the result handlers and cleared after either outcome.
	/// </summary>
	private void RestorePurchases(GameObject restoreNotify)
	{
		this.restoreNotify = restoreNotify;
		if (!AirplaneStoreKitEventListener.amazon)
		{
			GoogleIABManager.queryInventorySucceededEvent += restoreTransactionsFinished;
			GoogleIABManager.queryInventoryFailedEvent += restoreTransactionsFailed;
			GoogleIAB.queryInventory(skus);
		}
		else
		{
			AmazonIAPManager.purchaseUpdatesRequestFailedEvent += purchaseUpdatesRequestFailedEvent;
			AmazonIAPManager.purchaseUpdatesRequestSuccessfulEvent += purchaseUpdatesRequestSuccessfulEvent;
			AmazonIAP.initiateItemDataRequest(skus);
			// Set before the request so the handler can recognise the first successful reply and
			// ask again.
			amazonRestoreFirstPass = true;
			AmazonIAP.initiatePurchaseUpdatesRequest();
		}
	}
	
	private void purchaseUpdatesRequestFailedEvent()
	{
		AmazonIAPManager.purchaseUpdatesRequestFailedEvent -= purchaseUpdatesRequestFailedEvent;
		AmazonIAPManager.purchaseUpdatesRequestSuccessfulEvent -= purchaseUpdatesRequestSuccessfulEvent;
		
		if (restoreNotify != null)
		{
			Debug.Log("********************************   purchaseUpdatesRequestFailedEvent");
			restoreNotify.SendMessage("RestoreFailed");
		}
		restoreNotify = null;
	}
	
	private void purchaseUpdatesRequestSuccessfulEvent(List<string> revokedSkus, List<AmazonReceipt> receipts)
	{
		// On the first reply of a restore, the flag is cleared, a second request is made and this
		// reply is ignored. Only the second successful reply unsubscribes and unlocks receipts.
		if (amazonRestoreFirstPass)
		{
			amazonRestoreFirstPass = false;
			AmazonIAP.initiatePurchaseUpdatesRequest();
			return;
		}
		
		AmazonIAPManager.purchaseUpdatesRequestFailedEvent -= purchaseUpdatesRequestFailedEvent;
		AmazonIAPManager.purchaseUpdatesRequestSuccessfulEvent -= purchaseUpdatesRequestSuccessfulEvent;
		
		if (restoreNotify != null)
		{
			Debug.Log("********************************  purchaseUpdatesRequestSuccessfulEvent");
			restoreNotify.SendMessage("RestoreFinished");
		}
			
		// Each receipt's sku reuses the PurchaseSuccessful message, so a restored item unlocks the
		// same way as a new purchase. revokedSkus is not read.
		foreach (AmazonReceipt receipt in receipts)
		{
			locks.SendMessage("PurchaseSuccessful", receipt.sku);
		}
			
		restoreNotify = null;
	}
	
			 
	private void restoreTransactionsFailed(string error)
	{
		GoogleIABManager.queryInventorySucceededEvent -= restoreTransactionsFinished;
		GoogleIABManager.queryInventoryFailedEvent -= restoreTransactionsFailed;
		
		if (restoreNotify != null)
		{
			Debug.Log("********************************  ASKM restoreTransactionsFailed: " + error);
			restoreNotify.SendMessage("RestoreFailed");
		}
		restoreNotify = null;
	}
	
	/// <summary>
	/// The skus parameter hides the field of the same name. Here it holds the store's SKU details
	/// and is not read.
	/// </summary>
	private void restoreTransactionsFinished(List<GooglePurchase> purchases, List<GoogleSkuInfo> skus)
	{		
		GoogleIABManager.queryInventorySucceededEvent -= restoreTransactionsFinished;
		GoogleIABManager.queryInventoryFailedEvent -= restoreTransactionsFailed;
		
		if (restoreNotify != null)
		{
			Debug.Log("********************************  ASKM restoreTransactionsFinished");
			restoreNotify.SendMessage("RestoreFinished");
		}
		
		// Each owned productId is forwarded to locks exactly as a new purchase would be.
		foreach (GooglePurchase purchase in purchases)
		{
			locks.SendMessage("PurchaseSuccessful", purchase.productId);
		}
		
		restoreNotify = null;
	}
	
	private void Purchase(string productIdentifier)
	{
		Debug.Log("********************************  preparing to purchase product: " + productIdentifier);
		
		if (!AirplaneStoreKitEventListener.amazon)
		{
			GoogleIAB.purchaseProduct(productIdentifier, productIdentifier);
		}
		else
		{
			// Every Amazon purchase request is preceded by an item data request for all skus.
			AmazonIAP.initiateItemDataRequest(skus);
			AmazonIAP.initiatePurchaseRequest(productIdentifier);
		}
	}
	
	private void purchaseSuccessfulEvent(AmazonReceipt receipt)
	{
		Debug.Log("********************************  purchased product: " + receipt);
		locks.SendMessage("PurchaseSuccessful", receipt.sku);
	}
			
	/// <summary>
	/// Forwards the store's error text to locks unchanged.
	/// </summary>
	private void purchaseFailedEvent(string error)
	{
		Debug.Log("********************************  purchase failed with error: " + error);
		locks.SendMessage("PurchaseFailed", error);
	}
}
