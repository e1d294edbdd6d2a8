using Prime31;
public class StoreKitEventListener : UnityEngine.MonoBehaviour {}
