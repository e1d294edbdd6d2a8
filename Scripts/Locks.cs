/*
 * Tracks which planes and environments are locked, persists that state in PlayerPrefs, and turns
 * store purchase callbacks into unlocks. Awake runs first: it detects device class and quality,
 * fills the SKU tables, snapshots the inspector lock arrays and then overlays saved prefs on them.
 * Pack purchases unlock ten plane slots at once and persist only a pack key, so Awake replays them
 * on every launch. Purchase results are forwarded to an optional notification listener, and the
 * static fields expose device, store, coins and play counters to other scripts.
 */
using System;
using UnityEngine;

[Serializable]
public class Locks : MonoBehaviour
{
	[NonSerialized]
	public static string[] appleSKUPlane = null;
	[NonSerialized]
	public static string[] appleSKUPack = null;
	[NonSerialized]
	public static string[] appleSKUEnvironment = null;
	[NonSerialized]
	public static Device device;
	/// <summary>
	/// Per-plane status code read by the Is* queries: 0 unlocked, 1 buyable, 2 in-app purchase, 3
	/// YouTube, 4 counts as not locked, 5 Facebook.
	/// </summary>
	public int[] planeLockStatus = null;
	public int[] planeCoinCost = null;
	/// <summary>
	/// Per-environment status; any value above 0 means locked.
	/// </summary>
	public int[] envLockStatus = null;
	public int[] envCoinCost = null;
	[NonSerialized]
	public static OS os = OS.Android;
	[NonSerialized]
	public static Store store = Store.GooglePlay;
	[NonSerialized]
	public static Platform platform = Platform.Mobile;
	[NonSerialized]
	public static Quality quality = Quality.Highest;
	[NonSerialized]
	public static int coins;
	public GameObject notificationListener = null;
	[NonSerialized]
	private static Locks instance = null;
	public AirplaneStoreKitManager appleStoreKitManager;
	public AirplaneStoreKitEventListener appleStoreKitEventListener;
	[NonSerialized]
	public static int numberOfPlays;
	[NonSerialized]
	public static int rateAlertShown;
	/// <summary>
	/// Inspector values captured in Awake before prefs are applied, so LockAll can restore the
	/// shipped defaults.
	/// </summary>
	private int[] origPlaneLockStatus;
	private int[] origEnvLockStatus;

	public virtual void Awake()
	{
		// A second copy of this object does not replace the first registered one; only the first
		// copy is kept across scene loads.
		if (instance)
		{
			Destroy(gameObject);
		}
		else
		{
			instance = this;
			DontDestroyOnLoad(gameObject);
		}
		DeviceFlags();
		appleStoreKitManager = GetComponent<AirplaneStoreKitManager>();
		appleStoreKitEventListener = GetComponent<AirplaneStoreKitEventListener>();
		// Index 0 has no SKU, so no purchase can unlock the first environment through
		// PurchaseSuccessful.
		appleSKUEnvironment = new string[6];
		appleSKUEnvironment[1] = "com.selrolin.airplane.dusk";
		appleSKUEnvironment[2] = "com.selrolin.airplane.wind";
		appleSKUEnvironment[3] = "com.selrolin.airplane.night";
		appleSKUEnvironment[4] = "com.selrolin.airplane.fog";
		appleSKUEnvironment[5] = "com.selrolin.airplane.storm";
		appleSKUPack = new string[3];
		appleSKUPack[0] = "com.selrolin.airplane.passengerpack";
		appleSKUPack[1] = "com.selrolin.airplane.cargopack";
		appleSKUPack[2] = "com.selrolin.airplane.militarypack";
		// Slots 0 to 10 stay null and are skipped by PurchaseSuccessful; 11 to 20, 21 to 30 and 31
		// to 40 line up with the three pack ranges in unlockPack.
		appleSKUPlane = new string[41];
		appleSKUPlane[11] = "com.selrolin.airplane.p737";
		appleSKUPlane[12] = "com.selrolin.airplane.p747";
		appleSKUPlane[13] = "com.selrolin.airplane.p757";
		appleSKUPlane[14] = "com.selrolin.airplane.p767";
		appleSKUPlane[15] = "com.selrolin.airplane.p787";
		appleSKUPlane[16] = "com.selrolin.airplane.pa380";
		appleSKUPlane[17] = "com.selrolin.airplane.pa320";
		appleSKUPlane[18] = "com.selrolin.airplane.pa340";
		appleSKUPlane[19] = "com.selrolin.airplane.pdc10";
		appleSKUPlane[20] = "com.selrolin.airplane.phawker4000";
		appleSKUPlane[21] = "com.selrolin.airplane.c747";
		appleSKUPlane[22] = "com.selrolin.airplane.c767";
		appleSKUPlane[23] = "com.selrolin.airplane.ca380";
		appleSKUPlane[24] = "com.selrolin.airplane.ca340";
		appleSKUPlane[25] = "com.selrolin.airplane.cantonov";
		appleSKUPlane[26] = "com.selrolin.airplane.c5";
		appleSKUPlane[27] = "com.selrolin.airplane.c17";
		appleSKUPlane[28] = "com.selrolin.airplane.cdc10";
		appleSKUPlane[29] = "com.selrolin.airplane.chc130";
		appleSKUPlane[30] = "com.selrolin.airplane.cil76";
		appleSKUPlane[31] = "com.selrolin.airplane.mb2";
		appleSKUPlane[32] = "com.selrolin.airplane.mb52";
		appleSKUPlane[33] = "com.selrolin.airplane.mf4u";
		appleSKUPlane[34] = "com.selrolin.airplane.mf18";
		appleSKUPlane[35] = "com.selrolin.airplane.mharrier";
		appleSKUPlane[36] = "com.selrolin.airplane.mig29";
		appleSKUPlane[37] = "com.selrolin.airplane.mp38";
		appleSKUPlane[38] = "com.selrolin.airplane.mp51";
		appleSKUPlane[39] = "com.selrolin.airplane.mglobalhawk";
		appleSKUPlane[40] = "com.selrolin.airplane.mx45";
		// The copies must be taken before the prefs loops below, otherwise LockAll would restore
		// saved progress instead of the defaults.
		origPlaneLockStatus = new int[planeLockStatus.Length];
		for (int i = 0; i < planeLockStatus.Length; i++)
		{
			origPlaneLockStatus[i] = planeLockStatus[i];
		}
		origEnvLockStatus = new int[envLockStatus.Length];
		for (int j = 0; j < envLockStatus.Length; j++)
		{
			origEnvLockStatus[j] = envLockStatus[j];
		}
		for (int k = 0; k < planeLockStatus.Length; k++)
		{
			if (PlayerPrefs.HasKey("planelock_" + k))
			{
				planeLockStatus[k] = PlayerPrefs.GetInt("planelock_" + k);
			}
		}
		for (int l = 0; l < envLockStatus.Length; l++)
		{
			if (PlayerPrefs.HasKey("environmentlock_" + l))
			{
				envLockStatus[l] = PlayerPrefs.GetInt("environmentlock_" + l);
			}
		}
		// unlockPack writes no per-plane keys, so pack unlocks are rebuilt here from the saved
		// pack flag on every launch.
		for (int m = 0; m < appleSKUPack.Length; m++)
		{
			if (PlayerPrefs.HasKey("packlock_" + m) && PlayerPrefs.GetInt("packlock_" + m) == 0)
			{
				unlockPack(m);
			}
		}
		coins = PlayerPrefs.GetInt("coins");
		numberOfPlays = PlayerPrefs.GetInt("plays", 0);
		rateAlertShown = PlayerPrefs.GetInt("rate_shown", 0);
	}

	public virtual void Start()
	{
		// Hands this GameObject to components on the same object that respond to these message
		// names; SendMessage logs an error if none responds.
		SendMessage("EventListenerSetLocks", gameObject);
		SendMessage("ManagerSetLocks", gameObject);
	}

	/// <summary>
	/// Sets the static quality and device fields. Quality drops to High when the OS string contains
	/// "OS 4.0" or the GPU name contains "GC1000". The screen diagonal in inches decides phone or
	/// tablet: 1080x1920 pixels at 420 dpi gives 2.57 by 4.57 inches, a diagonal of about 5.24, so
	/// a phone. If any Android call throws, as off Android, the diagonal keeps its 10 inch default
	/// and the device is treated as a tablet.
	/// </summary>
	public virtual void DeviceFlags()
	{
		string operatingSystem = SystemInfo.operatingSystem;
		if (!string.IsNullOrEmpty(operatingSystem) && operatingSystem.Contains("OS 4.0"))
		{
			quality = Quality.High;
		}
		else
		{
			quality = Quality.Highest;
		}
		if (!string.IsNullOrEmpty(SystemInfo.graphicsDeviceName) && SystemInfo.graphicsDeviceName.Contains("GC1000"))
		{
			quality = Quality.High;
		}
		float diagonal = 10f;
		try
		{
			AndroidJavaClass unityPlayer = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
			AndroidJavaClass displayMetricsClass = new AndroidJavaClass("android.util.DisplayMetrics");
			AndroidJavaObject metrics = new AndroidJavaObject("android.util.DisplayMetrics");
			AndroidJavaObject activity = unityPlayer.GetStatic<AndroidJavaObject>("currentActivity");
			AndroidJavaObject windowManager = activity.Call<AndroidJavaObject>("getWindowManager");
			AndroidJavaObject display = windowManager.Call<AndroidJavaObject>("getDefaultDisplay");
			display.Call("getMetrics", metrics);
			float density = metrics.Get<float>("density");
			int densityDpi = metrics.Get<int>("densityDpi");
			int heightPixels = metrics.Get<int>("heightPixels");
			int widthPixels = metrics.Get<int>("widthPixels");
			float scaledDensity = metrics.Get<float>("scaledDensity");
			float xdpi = metrics.Get<float>("xdpi");
			float ydpi = metrics.Get<float>("ydpi");
			float widthInches = widthPixels / xdpi;
			float heightInches = heightPixels / ydpi;
			diagonal = widthInches * widthInches + heightInches * heightInches;
			diagonal = Mathf.Sqrt(diagonal);
		}
		catch (Exception ex)
		{
			Debug.Log(ex);
		}
		if (diagonal >= 6.2f)
		{
			device = Device.AndroidTablet;
		}
		else
		{
			device = Device.AndroidPhone;
		}
	}

	public virtual void SaveToPrefs()
	{
		for (int i = 0; i < planeLockStatus.Length; i++)
		{
			int lockStatus = planeLockStatus[i];
			// Status 4 is stored as 0, so after a reload such a plane becomes fully unlocked.
			if (lockStatus == 4)
			{
				lockStatus = 0;
			}
			PlayerPrefs.SetInt("planelock_" + i, lockStatus);
		}
		for (int j = 0; j < envLockStatus.Length; j++)
		{
			PlayerPrefs.SetInt("environmentlock_" + j, envLockStatus[j]);
		}
	}

	/// <summary>
	/// Matches the SKU against every table; an unknown SKU unlocks nothing but still reports
	/// success. The listener receives false for a pack and true for anything else.
	/// </summary>
	public virtual void PurchaseSuccessful(string sku)
	{
		Debug.Log("PurchaseSuccessful called for: " + sku);
		bool packPurchased = false;
		for (int i = 0; i < appleSKUPlane.Length; i++)
		{
			if (appleSKUPlane[i] != null && sku == appleSKUPlane[i])
			{
				Debug.Log("Found sku plane index: " + i);
				unlockPlane(i);
			}
		}
		for (int j = 0; j < appleSKUEnvironment.Length; j++)
		{
			if (appleSKUEnvironment[j] != null && sku == appleSKUEnvironment[j])
			{
				Debug.Log("Found sku environment index: " + j);
				unlockEnv(j);
			}
		}
		for (int k = 0; k < appleSKUPack.Length; k++)
		{
			if (appleSKUPack[k] != null && sku == appleSKUPack[k])
			{
				Debug.Log("Found sku pack index: " + k);
				unlockPack(k);
				packPurchased = true;
			}
		}
		if (notificationListener)
		{
			notificationListener.SendMessage("PurchaseSuccess", !packPurchased);
		}
	}

	public virtual void PurchaseCancelled(string error)
	{
		Debug.Log("PurchaseCancelled called with error: " + error);
		if (notificationListener)
		{
			notificationListener.SendMessage("PurchaseCancelled", error);
		}
	}

	public virtual void PurchaseFailed(string error)
	{
		Debug.Log("PurchaseFailed called with error: " + error);
		if (notificationListener)
		{
			notificationListener.SendMessage("PurchaseFailed", error);
		}
	}

	/// <summary>
	/// Writes the pref at once, so an unlock survives without a later SaveToPrefs call.
	/// </summary>
	public virtual void unlockPlane(int planeIndex)
	{
		planeLockStatus[planeIndex] = 0;
		PlayerPrefs.SetInt("planelock_" + planeIndex, 0);
	}

	public virtual void unlockPack(int packIndex)
	{
		// Indices other than 0, 1 and 2 leave both bounds at 0, so the loop touches only plane 0.
		int firstPlane = 0;
		int lastPlane = 0;
		if (packIndex == 0)
		{
			firstPlane = 11;
			lastPlane = 20;
		}
		else if (packIndex == 1)
		{
			firstPlane = 21;
			lastPlane = 30;
		}
		else if (packIndex == 2)
		{
			firstPlane = 31;
			lastPlane = 40;
		}
		for (int i = firstPlane; i <= lastPlane; i++)
		{
			planeLockStatus[i] = 0;
		}
		PlayerPrefs.SetInt("packlock_" + packIndex, 0);
	}

	public virtual void unlockEnv(int envIndex)
	{
		envLockStatus[envIndex] = 0;
		PlayerPrefs.SetInt("environmentlock_" + envIndex, 0);
	}

	public virtual bool IsLocked(int planeIndex)
	{
		// Status 4 is treated as open even though it is above zero.
		return planeLockStatus[planeIndex] > 0 && planeLockStatus[planeIndex] != 4;
	}

	public virtual bool IsEnvLocked(int envIndex)
	{
		return envLockStatus[envIndex] > 0;
	}

	public virtual bool IsFacebook(int planeIndex)
	{
		return planeLockStatus[planeIndex] == 5;
	}

	public virtual bool IsRate(int planeIndex)
	{
		return false;
	}

	public virtual bool IsYouTube(int planeIndex)
	{
		return planeLockStatus[planeIndex] == 3;
	}

	public virtual bool IsInAppPurchase(int planeIndex)
	{
		return planeLockStatus[planeIndex] == 2;
	}

	public virtual bool IsBuyable(int planeIndex)
	{
		return planeLockStatus[planeIndex] == 1;
	}

	public virtual void LockAll()
	{
		// Clears every stored key, including coins, play count and pack flags, not only the lock
		// keys.
		PlayerPrefs.DeleteAll();
		for (int i = 0; i < planeLockStatus.Length; i++)
		{
			planeLockStatus[i] = origPlaneLockStatus[i];
		}
		for (int j = 0; j < envLockStatus.Length; j++)
		{
			envLockStatus[j] = origEnvLockStatus[j];
		}
	}

	/// <summary>
	/// Walks the SKU table lengths, 41 planes and 6 environments, and writes a pref for every
	/// index.
	/// </summary>
	public virtual void UnlockAll()
	{
		for (int i = 0; i < appleSKUPlane.Length; i++)
		{
			unlockPlane(i);
		}
		for (int j = 0; j < appleSKUEnvironment.Length; j++)
		{
			unlockEnv(j);
		}
	}
}
