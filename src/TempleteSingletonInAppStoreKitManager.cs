using UnityEngine;

public class TempleteSingletonInAppStoreKitManager : TempleteSingletonBase<TempleteSingletonInAppStoreKitManager>
{
    GameObject inAppsEventListener;
    bool _isReadyForRequests;

    private TempleteSingletonInAppStoreKitManager()
    {
    }

    void Awake()
    {
        // EventListener for In App purchases
        inAppsEventListener = Instantiate(TempleteResourceUtility.GetInAppsEventListenerPrefab()) as GameObject;
        inAppsEventListener.transform.parent = this.transform;
    }

    void Start()
    {
        // Initialise the store with the licence key
        IAP.init(TempleteStrings.INAPP_KEY_ANDROID);
        _isReadyForRequests = true;
    }

    public bool isReadyForRequests()
    {
        return _isReadyForRequests;
    }
}
