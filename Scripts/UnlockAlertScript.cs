/*
 * Shows a modal unlock or purchase alert over the menu scenes and reacts to taps on its buttons.
 * Setup picks a background and a set of buttons from whichever of planeIndex, environmentIndex,
 * packIndex, alreadyPurchasedAlert or rateAlert is set, and sizes everything from GetFactor.
 * Update turns ended touches into coin unlocks, store purchase or restore requests, or a close.
 * Store outcomes come back through PurchaseSuccess, PurchaseCancelled, PurchaseFailed and the
 * restore methods, which hide the alert and tell whichever select components are assigned to close
 * or refresh. Setup must run before Update or the other methods, since it assigns alertBackground.
 */
using UnityEngine;
using System.Collections;

[System.Serializable]
public class UnlockAlertScript : MonoBehaviour {
	/// <summary>
	/// Returns a tenth of the mean of screen width and height, the unit every rect here is measured
	/// in. At 1920 by 1080 it is (1920 + 1080) / 2 * 0.1 = 150, so the background becomes 600 by
	/// 750 pixels and each button 300 by 90.
	/// </summary>
	public virtual float GetFactor () {
		float factor = Screen.height + Screen.width;
		factor /= 2;
		factor *= 0.1f;
		return factor;
	}
	
	/// <summary>
	/// Assigned only by Setup, ShowPurchaseWaiting, ShowRestoreWaiting and ShowIAPError, and every
	/// other method dereferences it, so one of those must have run first.
	/// </summary>
	private GUITexture alertBackground;
	public GUITexture alertButtonOk;
	public GUITexture alertButtonCancel;
	public GUITexture alertButtonRestore;
	public GUITexture alertButtonPurchasePlane;
	public GUITexture alertButtonPurchaseEnvironment;
	public GUITexture alertButtonPurchasePack;
	public GUITexture alertButtonUnlock;
	public GUITexture alertButtonYes;
	public GUITexture alertButtonNo;
	
	public Locks locks;
	/// <summary>
	/// -1 means not chosen. Setup and Update branch on which of these three is set, so at most one
	/// should differ from -1.
	/// </summary>
	public	int planeIndex = -1;
	public	int environmentIndex = -1;
	public	int packIndex = -1;
	public MenuPlaneSelect menuPlaneSelect;
	public PlaneSelected planeSelected;
	public EnvironmentSelect environmentSelect;
	public MissionSelect missionSelect;
	public GUITexture[] backgrounds;
	public GUITexture[] backgroundsAndroid;
	public GUITexture[] envBackgrounds;
	public GUITexture[] packBackgrounds;
	public GUITexture[] packBackgroundsAndroid;
	public GUITexture iapErrorBackground;
	public GUITexture purchaseWaitingBackground;
	public GUITexture restoreWaitingBackground;
	/// <summary>
	/// Set when the single-plane purchase button is tapped and cleared on success, cancel or
	/// failure. PurchaseSuccess only moves on from the plane menu when it is true.
	/// </summary>
	private bool purchaseSinglePlane = false;
	/// <summary>
	/// Static, so the SKU of the last requested purchase survives between alert instances.
	/// PurchaseFailed needs it non-empty to treat an already-owned reply, and the Ok button passes
	/// it to locks.PurchaseSuccessful.
	/// </summary>
	[System.NonSerialized]
	private static string lastSku;
	
	/// <summary>
	/// Set by PurchaseFailed when the store reports the item as already owned. Setup clears it
	/// whenever a plane, environment or pack index is set.
	/// </summary>
	public bool alreadyPurchasedAlert;
	public GUITexture alreadyPurchasedBackground;
	
	/// <summary>
	/// Lowest-priority mode: Setup clears it when any index or alreadyPurchasedAlert is set, so a
	/// rate prompt only shows on its own.
	/// </summary>
	public bool rateAlert;
	public GUITexture rateBackground;
	
	public virtual void Setup () {
		locks = GameObject.Find("Locks").GetComponent<Locks>();
		
		// These two resets run first so the mode priority holds: a chosen item beats the
		// already-purchased notice, and both beat the rate prompt.
		if (planeIndex != -1 || packIndex != -1 || environmentIndex != -1) {
			alreadyPurchasedAlert = false;
		}

		if (planeIndex != -1 || packIndex != -1 || environmentIndex != -1 || alreadyPurchasedAlert) {
			rateAlert = false;
		}
		
		float factor = GetFactor();
		
		// Background picks run in sequence and later ones win. Planes from index 11 on take their
		// art from backgroundsAndroid, so that array must reach the highest plane index used.
		if (planeIndex != -1) {
			alertBackground = backgrounds[planeIndex];
			if(planeIndex >= 11) {
				alertBackground = backgroundsAndroid[planeIndex];
			}			
		}
		if (environmentIndex != -1) {
			alertBackground = envBackgrounds[environmentIndex];
		}
		if (packIndex != -1) {
			alertBackground = packBackgrounds[packIndex];
			alertBackground = packBackgroundsAndroid[packIndex];
		}
		if (alreadyPurchasedAlert) {
			alertBackground = alreadyPurchasedBackground;
		}
		if (rateAlert) {
			alertBackground = rateBackground;
		}
		// The origin is zero, so where the alert lands on screen comes from the GUITexture's
		// transform, not from this rect.
		alertBackground.pixelInset = new Rect(0, 0, factor * 4, factor * 5);
		alertBackground.enabled = true;		
		
		// Cancel is on by default and is hidden again only in the already-purchased and rate modes
		// below.
		alertButtonCancel.gameObject.SetActive(true);
		
		if (alertButtonYes) {
			alertButtonYes.gameObject.SetActive(false);
		}
		if (alertButtonNo) {
			alertButtonNo.gameObject.SetActive(false);
		}
		
		// Only one branch runs, in the order already purchased, rate, environment, pack, plane,
		// matching the flag priority set above.
		if (alreadyPurchasedAlert) {
			alertButtonPurchasePack.gameObject.SetActive(false);
			alertButtonPurchasePlane.gameObject.SetActive(false);
			alertButtonRestore.gameObject.SetActive(false);
			alertButtonUnlock.gameObject.SetActive(false);
			alertButtonCancel.gameObject.SetActive(false);
			// Every button starts at x = factor, which is half a button's width in from the edge
			// of the four-factor-wide background, so buttons are centred and only their y offset
			// differs.
			if (alertButtonOk) alertButtonOk.pixelInset = new Rect(factor * 1, factor * 1.25f, factor * 2, (factor * 2) * 0.3f);
			alertButtonOk.gameObject.SetActive(true);
		} else if (rateAlert) {
			alertButtonPurchasePack.gameObject.SetActive(false);
			alertButtonPurchasePlane.gameObject.SetActive(false);
			alertButtonRestore.gameObject.SetActive(false);
			alertButtonUnlock.gameObject.SetActive(false);
			alertButtonOk.gameObject.SetActive(false);
			alertButtonCancel.gameObject.SetActive(false);
			alertButtonYes.gameObject.SetActive(true);
			alertButtonNo.gameObject.SetActive(true);
			
	 		// Yes sits 0.66 factor above No; with factor 150 that puts Yes at y 210 and No at y
	 		// 111.
	 		alertButtonYes.pixelInset = new Rect(factor * 1, factor * 1.4f, factor * 2, (factor * 2) * 0.3f);
 			alertButtonNo.pixelInset = new Rect(factor * 1, factor * 0.74f, factor * 2, (factor * 2) * 0.3f);
		} else if (environmentIndex != -1) {
			alertButtonPurchasePack.gameObject.SetActive(false);
			alertButtonPurchasePlane.gameObject.SetActive(false);
			alertButtonPurchaseEnvironment.gameObject.SetActive(true);
			alertButtonRestore.gameObject.SetActive(false);
			if (alertButtonOk) alertButtonOk.gameObject.SetActive(false);
			alertButtonUnlock.gameObject.SetActive(true);
			
	 		alertButtonUnlock.pixelInset = new Rect(factor * 1, factor * 1.55f, factor * 2, (factor * 2) * 0.3f);
 			alertButtonPurchaseEnvironment.pixelInset = new Rect(factor * 1, factor * 0.89f, factor * 2, (factor * 2) * 0.3f);
 			alertButtonCancel.pixelInset = new Rect(factor * 1, factor * 0.23f, factor * 2, (factor * 2) * 0.3f);
 			if (alertButtonOk) alertButtonOk.pixelInset = new Rect(factor * 1, factor * 1.55f, factor * 2, (factor * 2) * 0.3f);

			// Only environments below index 6 have their coin price checked here. When the player
			// cannot afford it, Unlock is hidden and only the purchase and cancel buttons remain.
			if (environmentIndex < 6 && Locks.coins < locks.envCoinCost[environmentIndex]) {
				alertButtonUnlock.gameObject.SetActive(false);
			}
		} else if (packIndex != -1) {
			if (alertButtonPurchaseEnvironment) alertButtonPurchaseEnvironment.gameObject.SetActive(false);
			if (alertButtonOk) alertButtonOk.gameObject.SetActive(false);
			alertButtonPurchasePack.gameObject.SetActive(true);
			alertButtonPurchasePlane.gameObject.SetActive(false);
			alertButtonRestore.gameObject.SetActive(true);
			alertButtonUnlock.gameObject.SetActive(false);
			
	 		alertButtonPurchasePack.pixelInset = new Rect(factor * 1, factor * 1.55f, factor * 2, (factor * 2) * 0.3f);
 			alertButtonRestore.pixelInset = new Rect(factor * 1, factor * 0.89f, factor * 2, (factor * 2) * 0.3f);
 			alertButtonCancel.pixelInset = new Rect(factor * 1, factor * 0.2f, factor * 2, (factor * 2) * 0.3f);
 			if (alertButtonOk) alertButtonOk.pixelInset = new Rect(factor * 1, factor * 1.55f, factor * 2, (factor * 2) * 0.3f);
			
		} else if (planeIndex != -1) {
			if (alertButtonPurchaseEnvironment) alertButtonPurchaseEnvironment.gameObject.SetActive(false);
			if (alertButtonOk) alertButtonOk.gameObject.SetActive(false);
			// Planes below 11 unlock in-game through locks, while later planes offer store
			// purchase of the plane or its pack, plus restore.
			if (planeIndex < 11) {
				alertButtonPurchasePack.gameObject.SetActive(false);
				alertButtonPurchasePlane.gameObject.SetActive(false);
				alertButtonRestore.gameObject.SetActive(false);
				alertButtonUnlock.gameObject.SetActive(true);
				
		 		alertButtonUnlock.pixelInset = new Rect(factor * 1, factor * 1.55f, factor * 2, (factor * 2) * 0.3f);
 				alertButtonCancel.pixelInset = new Rect(factor * 1, factor * 0.89f, factor * 2, (factor * 2) * 0.3f);

 				// A buyable plane the player cannot afford loses its Unlock button; other unlock
 				// kinds keep it.
 				if (locks.IsBuyable(planeIndex) && Locks.coins < locks.planeCoinCost[planeIndex]) {
					alertButtonUnlock.gameObject.SetActive(false);
				}
			} else {
				alertButtonPurchasePack.gameObject.SetActive(true);
				alertButtonPurchasePlane.gameObject.SetActive(true);
				alertButtonRestore.gameObject.SetActive(true);
				alertButtonUnlock.gameObject.SetActive(false);
				
		 		alertButtonPurchasePlane.pixelInset = new Rect(factor * 1, factor * 2.2f, factor * 2, (factor * 2) * 0.3f);
		 		alertButtonPurchasePack.pixelInset = new Rect(factor * 1, factor * 1.55f, factor * 2, (factor * 2) * 0.3f);
 				alertButtonRestore.pixelInset = new Rect(factor * 1, factor * 0.89f, factor * 2, (factor * 2) * 0.3f);
 				alertButtonCancel.pixelInset = new Rect(factor * 1, factor * 0.2f, factor * 2, (factor * 2) * 0.3f);
 				
 				if (alertButtonOk) alertButtonOk.pixelInset = new Rect(factor * 1, factor * 1.55f, factor * 2, (factor * 2) * 0.3f);
			}
		}
	}

	public virtual void Update () {
		Vector2 position;
		// Only touches that end this frame count, so a tap fires on release, and each ended touch
		// is tested against every visible button.
		foreach (Touch t in Input.touches) {
			position = t.position;
			if (t.phase == TouchPhase.Ended) {
	
				// The two rate answers are separate ifs outside the chain below, and both leave
				// the scene through RateDone.
				if (rateAlert && alertButtonYes && alertButtonYes.gameObject.activeInHierarchy && alertButtonYes.HitTest(position)) {
					if (Locks.os == OS.iOS) {
						Application.OpenURL("itms-apps://itunes.apple.com/app/airplane!/idYOUR_APP_ID?ls=1&mt=8");
		 			} else if (Locks.store == Store.GooglePlay) {
		 				Application.OpenURL("https://play.google.com/store/apps/details?id=com.example.airplane");
		 			} else if (Locks.store == Store.Amazon) {
						Application.OpenURL("http://www.amazon.com/gp/mas/dl/android?p=com.example.airplane");
		 			}
		 			alertBackground.enabled = false;
		 			gameObject.SetActive(false);
					RateDone();
				}
				
				if (rateAlert && alertButtonNo && alertButtonNo.gameObject.activeInHierarchy && alertButtonNo.HitTest(position)) {
		 			alertBackground.enabled = false;
		 			gameObject.SetActive(false);
					RateDone();
				}
				
				// Ok, Cancel, Unlock and the purchase buttons form one else-if chain, so a touch
				// triggers at most one of them.
				if (alertButtonOk && alertButtonOk.gameObject.activeInHierarchy && alertButtonOk.HitTest(position)) {
					// In already-purchased mode Ok does not deactivate the object here; it hands
					// lastSku to locks.PurchaseSuccessful instead.
					if (alreadyPurchasedAlert) {
			 			alertBackground.enabled = false;
						locks.PurchaseSuccessful(lastSku);
					} else {
			 			alertBackground.enabled = false;
						// StartCoroutine comes before SetActive(false) because Unity cannot start
						// a coroutine on an inactive GameObject. With a wait of zero, AlertClosed
						// runs to its end during this call.
						StartCoroutine(AlertClosed(0));
						gameObject.SetActive(false);
					}
				} else if (alertButtonCancel.gameObject.activeInHierarchy && alertButtonCancel.HitTest(position)) {
		 			alertBackground.enabled = false;
					StartCoroutine(AlertClosed(0));
					gameObject.SetActive(false);				
				} else if (alertButtonUnlock.gameObject.activeSelf && alertButtonUnlock.HitTest(position)) {
					if (environmentIndex != -1) {
						// Coins are checked again at tap time. On success the new balance is saved
						// to PlayerPrefs under "coins" before UnlockSuccess unlocks the item.
						if (Locks.coins >= locks.envCoinCost[environmentIndex]) {
				 			Locks.coins -= locks.envCoinCost[environmentIndex];
				 			PlayerPrefs.SetInt("coins", Locks.coins);
							StartCoroutine(UnlockSuccess(0));
				 			alertBackground.enabled = false;
							gameObject.SetActive(false);
						} else {
							StartCoroutine(AlertClosed(0));
				 			alertBackground.enabled = false;
							gameObject.SetActive(false);
						}
					}
					
					if (planeIndex != -1) {
						// For these unlock kinds, opening the page is itself the unlock step:
						// UnlockSuccess runs right after OpenURL.
						if (locks.IsFacebook(planeIndex)) {
							Application.OpenURL("https://www.facebook.com/example.page");
							StartCoroutine(UnlockSuccess(0));
				 			alertBackground.enabled = false;
							gameObject.SetActive(false);
						} else if (locks.IsYouTube(planeIndex)) {
							Application.OpenURL("http://youtu.be/VIDEO_ID");
							StartCoroutine(UnlockSuccess(0));
				 			alertBackground.enabled = false;
							gameObject.SetActive(false);
						} else if (locks.IsRate(planeIndex)) {
							if (Locks.os == OS.iOS) {
								Application.OpenURL("itms-apps://itunes.apple.com/app/airplane!/idYOUR_APP_ID?ls=1&mt=8");
			 				} else if (Locks.store == Store.GooglePlay) {
			 					Application.OpenURL("https://play.google.com/store/apps/details?id=com.example.airplane");
			 				} else if (Locks.store == Store.Amazon) {
								Application.OpenURL("http://www.amazon.com/gp/mas/dl/android?p=com.example.airplane");
			 				}
							StartCoroutine(UnlockSuccess(0));
				 			alertBackground.enabled = false;
							gameObject.SetActive(false);
						} else if (locks.IsBuyable(planeIndex)) {
							if (Locks.coins >= locks.planeCoinCost[planeIndex]) {
					 			Locks.coins -= locks.planeCoinCost[planeIndex];
					 			PlayerPrefs.SetInt("coins", Locks.coins);
								StartCoroutine(UnlockSuccess(0));
					 			alertBackground.enabled = false;
								gameObject.SetActive(false);
							} else {
								StartCoroutine(AlertClosed(0));
					 			alertBackground.enabled = false;
								gameObject.SetActive(false);
							}
						}
					}
				} else if (alertButtonPurchasePlane.gameObject.activeSelf && alertButtonPurchasePlane.HitTest(position)) {
					// lastSku and the notification listener are set before the Purchase message
					// goes out, so both are in place when the store manager receives it. The SKU
					// is looked up in Locks.appleSKUPlane by planeIndex.
					print("sending purchase plane message to store kit plugin for sku=" + Locks.appleSKUPlane[planeIndex]);
					purchaseSinglePlane = true;
					locks.notificationListener = this.gameObject;
					lastSku = Locks.appleSKUPlane[planeIndex];
					locks.appleStoreKitManager.SendMessage("Purchase", Locks.appleSKUPlane[planeIndex]);
					ShowPurchaseWaiting();
				} else if (alertButtonRestore.gameObject.activeSelf && alertButtonRestore.HitTest(position)) {
					print("sending restore message to store kit plugin");
					// SendMessage passes this GameObject as the argument to the manager's
					// RestorePurchases method.
					locks.appleStoreKitManager.SendMessage("RestorePurchases", this.gameObject);
					ShowRestoreWaiting();
				} else if (alertButtonPurchasePack.gameObject.activeSelf && alertButtonPurchasePack.HitTest(position)) {
					// When the alert was opened from a plane, the pack follows from the plane's
					// index. Below 21 is pack 0, 21 to 30 is pack 1, and 31 up is pack 2; for
					// example, plane 25 gives pack 1.
					if(packIndex == -1) {
						if(planeIndex < 21) {
							packIndex = 0;
						} else if (planeIndex < 31) {
							packIndex = 1;
						} else {
							packIndex = 2;
						}
					}
					print("sending purchase pack message to store kit plugin for sku=" + Locks.appleSKUPack[packIndex]);
					locks.notificationListener = this.gameObject;
					lastSku = Locks.appleSKUPack[packIndex];
					locks.appleStoreKitManager.SendMessage("Purchase", Locks.appleSKUPack[packIndex]);
					ShowPurchaseWaiting();
				} else if (alertButtonPurchaseEnvironment && alertButtonPurchaseEnvironment.gameObject.activeSelf && alertButtonPurchaseEnvironment.HitTest(position)) {
					print("sending purchase environment message to store kit plugin for sku=" + Locks.appleSKUEnvironment[environmentIndex]);
					locks.notificationListener = this.gameObject;
					lastSku = Locks.appleSKUEnvironment[environmentIndex];
					locks.appleStoreKitManager.SendMessage("Purchase", Locks.appleSKUEnvironment[environmentIndex]);
					ShowPurchaseWaiting();
				}
			}
		}
	}

	/// <summary>
	/// Hides the current background and every action button, then shows purchaseWaitingBackground
	/// at full alert size. The object stays active until a purchase callback hides it.
	/// </summary>
	public virtual void ShowPurchaseWaiting () {
		alertBackground.enabled = false;
		alertButtonPurchasePack.gameObject.SetActive(false);
		alertButtonPurchasePlane.gameObject.SetActive(false);
		if (alertButtonPurchaseEnvironment) alertButtonPurchaseEnvironment.gameObject.SetActive(false);
		alertButtonRestore.gameObject.SetActive(false);
		alertButtonUnlock.gameObject.SetActive(false);
		alertButtonCancel.gameObject.SetActive(false);
		
		alertBackground = purchaseWaitingBackground;
		
		float factor = GetFactor();
		alertBackground.pixelInset = new Rect(0, 0, factor * 4, factor * 5);
		alertBackground.enabled = true;
	}
	
	/// <summary>
	/// Works like ShowPurchaseWaiting but shows restoreWaitingBackground; Ok is left as it was.
	/// </summary>
	public virtual void ShowRestoreWaiting () {
		alertBackground.enabled = false;
		alertButtonPurchasePack.gameObject.SetActive(false);
		alertButtonPurchasePlane.gameObject.SetActive(false);
		if (alertButtonPurchaseEnvironment) alertButtonPurchaseEnvironment.gameObject.SetActive(false);
		alertButtonRestore.gameObject.SetActive(false);
		alertButtonUnlock.gameObject.SetActive(false);
		alertButtonCancel.gameObject.SetActive(false);
		
		alertBackground = restoreWaitingBackground;

		float factor = GetFactor();
		alertBackground.pixelInset = new Rect(0, 0, factor * 4, factor * 5);
		alertBackground.enabled = true;
	}
	
	/// <summary>
	/// The six-second wait means the alert closes and RefreshLocks runs six seconds after this
	/// coroutine starts.
	/// </summary>
	public virtual IEnumerator RestoreFinished() {
		yield return new WaitForSeconds(6);
		alertBackground.enabled = false;
		gameObject.SetActive(false);
		if (menuPlaneSelect) {
			menuPlaneSelect.RefreshLocks();
			menuPlaneSelect.OnAlertClose();
		}
		if (environmentSelect) environmentSelect.OnAlertClose();
		if (missionSelect) missionSelect.OnAlertClose();
	}
	
	/// <summary>
	/// Closes and refreshes like RestoreFinished, then reopens the object as the error alert
	/// through ShowIAPError.
	/// </summary>
	public virtual void RestoreFailed () {
		alertBackground.enabled = false;
		gameObject.SetActive(false);
		if (menuPlaneSelect) {
			menuPlaneSelect.RefreshLocks();
			menuPlaneSelect.OnAlertClose();
		}
		if (environmentSelect) environmentSelect.OnAlertClose();
		if (missionSelect) missionSelect.OnAlertClose();
		ShowIAPError("Restore purchases failed");
	}
	
	/// <summary>
	/// Leaves the current scene for MenuMissionSelect whether the player chose Yes or No.
	/// </summary>
	public virtual void RateDone () {
		Application.LoadLevel("MenuMissionSelect");
	}

	/// <summary>
	/// progressToNextScene decides whether a successful purchase moves on. From the plane menu that
	/// happens only for a single-plane purchase, from the environment menu it loads
	/// MenuPlaneSelect, and it never happens for an already-owned item. Both flags are cleared at
	/// the end, ready for the next alert.
	/// </summary>
	public virtual void PurchaseSuccess (bool progressToNextScene) {
		alertBackground.enabled = false;
		gameObject.SetActive(false);
		if (menuPlaneSelect) {
			menuPlaneSelect.RefreshLocks();
			menuPlaneSelect.OnAlertClose();
			if (!alreadyPurchasedAlert && purchaseSinglePlane) {
				if (progressToNextScene) Application.LoadLevel("MenuMissionSelect");
			}
		}
		if (environmentSelect) {
			environmentSelect.OnAlertClose();
			if (!alreadyPurchasedAlert) {
				if (progressToNextScene) Application.LoadLevel("MenuPlaneSelect");
			}
		}
		if (missionSelect) {
			missionSelect.OnAlertClose();
			if (!alreadyPurchasedAlert && purchaseSinglePlane) {
				if (progressToNextScene) {
				}
			}
		}
		purchaseSinglePlane = false;
		alreadyPurchasedAlert = false;
	}
	
	/// <summary>
	/// Clears the single-plane flag and closes quietly, with no error alert, telling every assigned
	/// menu to close.
	/// </summary>
	public virtual void PurchaseCancelled (string error) {
		purchaseSinglePlane = false;
		alertBackground.enabled = false;
		gameObject.SetActive(false);
		if (menuPlaneSelect) menuPlaneSelect.OnAlertClose();
		if (environmentSelect) environmentSelect.OnAlertClose();
		if (missionSelect) missionSelect.OnAlertClose();
	}
	
	public virtual void PurchaseFailed (string error) {
		// An already-owned reply only counts when a SKU was requested. The alert is rebuilt in
		// already-purchased mode, with all indices cleared first so Setup keeps
		// alreadyPurchasedAlert true, and Ok then completes the purchase with lastSku.
		if (!string.IsNullOrEmpty(error) && !string.IsNullOrEmpty(lastSku)) {
			if (error.Contains("7:Item Already Owned") || error.Contains("Already Entitled")) {
				alertBackground.enabled = false;
				gameObject.SetActive(false);

				planeIndex = -1;
				environmentIndex = -1;
				packIndex = -1;
	
				alreadyPurchasedAlert = true;

				Setup();
				gameObject.SetActive(true);

				return;
			}
		}
		
		if (!string.IsNullOrEmpty(error)) {
			// Cancellations and unknown-reason replies close silently through PurchaseCancelled.
			// Any other error, or a null one, falls through to the error alert.
			if (error.Contains("User cancelled") || error.Contains("Unknown Reason")) {
				PurchaseCancelled(error);
				return;
			}
		}

		purchaseSinglePlane = false;
		alertBackground.enabled = false;
		gameObject.SetActive(false);
		if (menuPlaneSelect) menuPlaneSelect.RefreshLocks();
		ShowIAPError("Purchase failed (" + error + ")");
	}
	
	/// <summary>
	/// Swaps in iapErrorBackground and shows Ok. Tapping Ok then closes the alert through
	/// AlertClosed, unless alreadyPurchasedAlert is still set.
	/// </summary>
	public virtual void ShowIAPError (string error) {
		alertBackground.enabled = false;
		alertButtonOk.gameObject.SetActive(true);
		
		alertBackground = iapErrorBackground;
		
		float factor = GetFactor();
		alertBackground.pixelInset = new Rect(0, 0, factor * 4, factor * 5);
		alertBackground.enabled = true;
		gameObject.SetActive(true);
	}
	
	/// <summary>
	/// Applies the unlock through locks for whichever index is set, then tells each assigned menu
	/// to close and clear its lock display. missionSelect is only told when a plane was unlocked.
	/// </summary>
	public virtual IEnumerator UnlockSuccess (float waitTime) {
		if (waitTime > 0) yield return new WaitForSeconds(waitTime);
		if (planeIndex != -1) locks.unlockPlane(planeIndex); 
		if (environmentIndex != -1) locks.unlockEnv(environmentIndex); 
		if (planeSelected) {
			planeSelected.OnAlertClose();
			planeSelected.ClearLock();
		}
		if (environmentSelect) {
			environmentSelect.OnAlertClose();
			environmentSelect.ClearLock();
		}
		if (missionSelect && planeIndex >= 0) {
			missionSelect.OnAlertClose();
			missionSelect.ClearLock(planeIndex);
		}
	}
	
	/// <summary>
	/// Closes without unlocking: it notifies each assigned menu and does nothing else.
	/// </summary>
	public virtual IEnumerator AlertClosed (float waitTime) {
		if (waitTime > 0) yield return new WaitForSeconds(waitTime);
		if (planeSelected) planeSelected.OnAlertClose();
		if (environmentSelect) environmentSelect.OnAlertClose();
		if (missionSelect) missionSelect.OnAlertClose();
	}
	
	public virtual void Main () {
		
 	}
}
