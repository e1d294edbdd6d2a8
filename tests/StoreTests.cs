/*
 * Each test taps through to a purchase or restore, then either lets the default answer arrive or
 * answers through GoogleIABManager's static event fields. It then checks the alerts, the unlocks
 * in Locks and the level that follows. These delegates are shared statics, so any test that swaps
 * one must put it back.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using Xunit;

// Buying and restoring through the store plug-in. The stand-in store answers
// unpaid; where a test needs another answer, it plays the store itself.
public class StoreTests
{
	// Lets the stand-in's unpaid answer go unheard, then answers as the store would.
	static void StoreAnswers(Action answer)
	{
		// Putting the saved handler back before answer runs lets cancelled and already-owned
		// answers reach the game.
		Action<string> failed = GoogleIABManager.purchaseFailedEvent;
		GoogleIABManager.purchaseFailedEvent = null;
		Play.Run("wait 1.5");
		GoogleIABManager.purchaseFailedEvent = failed;
		answer();
		Play.Run("wait 0.1");
	}

	/// <summary>
	/// Invokes the success delegate directly with only productId set.
	/// </summary>
	static void Paid(string sku) { GoogleIABManager.purchaseSucceededEvent(new GooglePurchase { productId = sku }); }

	static void ToPlaneSelect() { Play.Run("tap buttonPlay", "tap day"); }

	[Fact]
	public void BuyingAPlaneUnlocksSavesAndMovesOn()
	{
		Play.Boot();
		ToPlaneSelect();
		Play.Run("tap buttonP747", "tap alertButtonPurchasePlane");
		Assert.True(Play.Shown("purchaseWaitingBackground"));
		// A bought plane is saved as open and goes straight to mission select.
		StoreAnswers(() => Paid("com.selrolin.airplane.p747"));
		Assert.False(Play.Locks.IsLocked(12));
		Assert.Equal(0, PlayerPrefs.GetInt("planelock_12", -1));
		Assert.Equal("MenuMissionSelect", Play.Level);
		Play.NoErrors();
	}

	[Fact]
	public void BuyingAPackUnlocksItsTenPlanesAndStays()
	{
		Play.Boot();
		ToPlaneSelect();
		Play.Run("tap unlockCargo", "tap alertButtonPurchasePack");
		// A pack purchase stays on plane select and hides that pack's button and purchase option,
		// while other packs' buttons stay.
		StoreAnswers(() => Paid("com.selrolin.airplane.cargopack"));
		for (int i = 21; i <= 30; i++) Assert.False(Play.Locks.IsLocked(i));
		Assert.Equal("MenuPlaneSelect", Play.Level);
		Assert.False(Play.Shown("unlockCargo") || Play.Shown("alertButtonPurchasePack"));
		Assert.True(Play.Shown("unlockPassenger"));
	}

	[Fact]
	public void RestoringUnlocksOwnedItemsThenShowsSuccess()
	{
		Play.Boot();
		Play.Tap("buttonRestorePurchases");
		Assert.True(Play.Shown("restoreWaitBackground"));
		// Owned items unlock as soon as the inventory arrives. The success alert appears between
		// 5.5 and 6.5 seconds later.
		GoogleIABManager.queryInventorySucceededEvent(new List<GooglePurchase> { new GooglePurchase { productId = "com.selrolin.airplane.c5" }, new GooglePurchase { productId = "com.selrolin.airplane.night" } }, new List<GoogleSkuInfo>());
		Assert.False(Play.Locks.IsLocked(26) || Play.Locks.IsEnvLocked(3));
		Play.Run("wait 5.5");
		Assert.False(Play.Shown("restoreSuccessBackground"));
		Play.Run("wait 1");
		Assert.True(Play.Shown("restoreSuccessBackground"));
		Play.Tap("restoreAlertButtonOk");
		Assert.False(Play.Shown("restoreSuccessBackground"));
		Play.Tap("buttonPlay");
		Assert.Equal("MenuEnvironment", Play.Level);
	}

	[Fact]
	public void UnpaidPurchaseShowsTheFailureAlert()
	{
		Play.Boot();
		Play.Run("tap buttonPlay", "tap fog", "tap alertButtonPurchaseEnvironment", "wait 1");
		// An unpaid answer logs the failure and shows the error alert; after Ok, environment taps
		// work again.
		Assert.Contains(Play.log, l => l.StartsWith("PurchaseFailed called with error: Purchase of com.selrolin.airplane.fog not paid"));
		Assert.True(Play.Shown("iapErrorBackground"));
		Play.Tap("alertButtonOk");
		Assert.False(Play.Shown("iapErrorBackground"));
		Play.Tap("day");
		Assert.Equal("MenuPlaneSelect", Play.Level);
	}

	[Fact]
	public void CancelledClosesQuietlyAndAlreadyOwnedUnlocksOnOk()
	{
		Play.Boot();
		ToPlaneSelect();
		Play.Run("tap buttonP757", "tap alertButtonPurchasePlane");
		// A cancel closes the waiting alert with no error. An already-owned error shows its own
		// alert, and the plane opens only on Ok.
		StoreAnswers(() => GoogleIABManager.purchaseFailedEvent("User cancelled"));
		Assert.False(Play.Shown("iapErrorBackground") || Play.Shown("purchaseWaitingBackground"));
		Play.Run("tap buttonP757", "tap alertButtonPurchasePlane");
		StoreAnswers(() => GoogleIABManager.purchaseFailedEvent("7:Item Already Owned"));
		Assert.True(Play.Shown("alreadyPurchasedBackground"));
		Assert.True(Play.Locks.IsLocked(13));
		Play.Tap("alertButtonOk");
		Assert.False(Play.Locks.IsLocked(13));
		Assert.False(Play.Shown("alreadyPurchasedBackground"));
	}

	[Fact]
	public void RestoreFailureShowsItsAlert()
	{
		Play.Boot();
		Play.Tap("buttonRestorePurchases");
		// A failed inventory query shows the restore-failure alert, closed by the same Ok button.
		GoogleIABManager.queryInventoryFailedEvent("no connection");
		Play.Run("wait 0.1");
		Assert.True(Play.Shown("restoreFailedBackground") && Play.Shown("restoreAlertButtonOk"));
		Play.Tap("restoreAlertButtonOk");
		Assert.False(Play.Shown("restoreFailedBackground"));
	}

	[Fact]
	public void AmazonRestoresAfterTwoPassesAndReportsFailedPurchases()
	{
		// The amazon flag switches the listener's path and is reset in finally so later tests take
		// the default path.
		AirplaneStoreKitEventListener.amazon = true;
		try
		{
			Play.Boot();
			// On this path the updates event is logged between 1.5 and 2.5 seconds after the
			// restore tap, and success shows six seconds later. A later plane purchase still ends
			// in the error alert.
			Play.Run("tap buttonRestorePurchases", "wait 1.5");
			Assert.DoesNotContain(Play.log, l => l.Contains("purchaseUpdatesRequestSuccessfulEvent"));
			Play.Run("wait 1");
			Assert.Contains(Play.log, l => l.Contains("purchaseUpdatesRequestSuccessfulEvent"));
			Play.Run("wait 6");
			Assert.True(Play.Shown("restoreSuccessBackground"));
			Play.Run("tap restoreAlertButtonOk", "tap buttonPlay", "tap day", "tap buttonP767", "tap alertButtonPurchasePlane", "wait 1");
			Assert.True(Play.Shown("iapErrorBackground"));
		}
		finally { AirplaneStoreKitEventListener.amazon = false; }
	}
}
