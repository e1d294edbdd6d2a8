using Prime31;
using UnityEngine;

public class AirplaneStoreKitEventListener : UnityEngine.MonoBehaviour
{
	public static bool amazon = false;
	private GameObject locks;
	
	private void EventListenerSetLocks(GameObject locks)
	{
		this.locks = locks;
	}
	
	void OnEnable()
	{
		GoogleIABManager.purchaseSucceededEvent += purchaseSucceededEvent;
		GoogleIABManager.purchaseFailedEvent += purchaseFailedEvent;
	}
	
	void OnDisable()
	{
		GoogleIABManager.purchaseSucceededEvent -= purchaseSucceededEvent;
		GoogleIABManager.purchaseFailedEvent -= purchaseFailedEvent;
	}
	
	private void purchaseSucceededEvent(GooglePurchase purchase)
	{
		Debug.Log("********************************  purchaseSucceededEvent: " + purchase.productId);
		locks.SendMessage("PurchaseSuccessful", purchase.productId);
	}
	
	private void purchaseFailedEvent(string error)
	{
		Debug.Log("********************************  purchaseFailedEvent: " + error);
		locks.SendMessage("PurchaseFailed", error);
	}
}
