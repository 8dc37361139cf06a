using UnityEngine;

/// <summary>
/// Utility to call Functions From Apple and Google In App Store
/// This Class will Contian all Functions That Makes Function Calls to Apple and Google inApp Store Kit
/// You Just need to Import this file to your Scene Left part of component Drag this prefab to the hierarchy GUI
/// </summary>
public class TempleteUtilityInAppStoreKit : MonoBehaviour
{
    // Create an delegate that gets invoked once full app version is got activated
    public delegate void InAppsUtilityDelegate();
    public delegate void InAppsUnlockFullGameDelegate();

    // Access this from your script to subcribe your selector
    public static event InAppsUtilityDelegate _inAppDelegate;
    /// <summary>
    /// This is a plain field, not an event, so any caller can overwrite or invoke it.
    /// </summary>
    public static InAppsUnlockFullGameDelegate _inAppUnlockFullGame;

    public static bool CheckForInternetConnection()
    {
        // Any reachability other than NotReachable counts as connected; it does not check that a
        // server answers.
        var reachability = Application.internetReachability;
        if (reachability == NetworkReachability.NotReachable)
        {
            // user not connected
            return false;
        }
        return true;
    }

    // Please Call this Function in your script after getting the tap on purchase button
    // This will make an call to IAP$ component and send purchase id for store kit to purchase the product
    public static void ClickedPurchaseButtonForPackageType()
    {
				string debugMessageForlPurchaseFailed = "PurchaseFailed";
				
				// Only the first configured id is ever bought. An empty id makes this method
				// return without calling either the success or the failure handler.
				string selectedPackageID = TempleteStrings.INAPP_STORE_KIT_IDS_FOR_IOS[0];
				if (!string.IsNullOrEmpty(selectedPackageID))
				{
					// When the store is not ready, failure is reported straight away, which
					// restores input and stops the indicator.
					if (TempleteSingletonBase<TempleteSingletonInAppStoreKitManager>.Instance.isReadyForRequests())
					{
						IAP.purchaseNonconsumableProduct(selectedPackageID, (didSucceed, error) => {
							if (!didSucceed)
							{
								Debug.Log( "purchase error: " + error);
								TempleteUtilityInAppStoreKit.InAppFailure(debugMessageForlPurchaseFailed);
							}
							else
							{
								Debug.Log("purchasing product " + selectedPackageID + " result: " + didSucceed);
								
								string returnMessageSuccess = "purchasing product " + selectedPackageID + " result: " + didSucceed;
								TempleteUtilityInAppStoreKit.InAppSuccess(returnMessageSuccess);
							}
						});
					}
					else
					{
						Debug.Log("purchase Failed");
						string errorMessage = "purchase Failed";
						TempleteUtilityInAppStoreKit.InAppFailure(errorMessage);
					}
				}
    }

    public static void RestoreInAppPurchase()
    {
                // When the store is not ready, nothing is reported, so the indicator and input
                // mask are left as they are.
                if (TempleteSingletonBase<TempleteSingletonInAppStoreKitManager>.Instance.isReadyForRequests())
                {
					IAP.restoreCompletedTransactions((productId) =>
					{
						// A null id counts as a restore failure, and each callback that carries an
						// id reports a success.
						if (productId == null)
						{
							string errorString = "purchase error";
							Debug.Log("RestorePurchases" + errorString);
							TempleteUtilityInAppStoreKit.InAppFailure(errorString);
						}
						else
						{
							Debug.Log("restored purchased product: " + productId);
							string successMessage = "restored purchased product: " + productId;
							TempleteUtilityInAppStoreKit.InAppSuccess(successMessage);
						}
					});
                }
    }

    public static void InAppSuccess(string returnMessage)
    {
        // Enable The eventReceiverMask In the UICamera of your screen
        UICamera uiCamera = FindObjectOfType<UICamera>();
        // Input is limited to the NGUI layer. With no UICamera in the scene, FindObjectOfType
        // returns null and this line throws.
        uiCamera.eventReceiverMask = (1 << LayerMask.NameToLayer("NGUI"));

        // Call this function after :  successful purchase 
        Handheld.StopActivityIndicator();

        // Dispatch the event so that subscribers can continue thier work
        if (_inAppDelegate != null)
        {
            _inAppDelegate();
            
        }
        
        // The upgrade flag is written after the subscribers run, so they still read the old value.
        Utils.SetGameIsUpgraded();
    }

    public static void InAppFailure(string returnMessage)
    {
        // Enable The eventReceiverMask In the UICamera of your screen
        UICamera uiCamera = FindObjectOfType<UICamera>();
        uiCamera.eventReceiverMask = (1 << LayerMask.NameToLayer("NGUI"));

        Handheld.StopActivityIndicator();

        // Call This After Purchase Failure  
        if (Debug.isDebugBuild)
        {
            // The message is logged only in development builds.
            Debug.Log("InAppFailure in TempleteUtilityInAppStoreKit.cs message: " + returnMessage);
        }
    }


    public static void purchaseCancelled(string error)
    {
        // Enable The eventReceiverMask In the UICamera of your screen
        UICamera uiCamera = FindObjectOfType<UICamera>();
        uiCamera.eventReceiverMask = (1 << LayerMask.NameToLayer("NGUI"));

        Handheld.StopActivityIndicator();
    }
}
