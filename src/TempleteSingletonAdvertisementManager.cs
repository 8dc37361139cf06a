/*
 * A singleton component that starts banner ad setup from Awake, so the setup runs when Unity loads
 * it.
 */
using UnityEngine;

public class TempleteSingletonAdvertisementManager : TempleteSingletonBase<TempleteSingletonAdvertisementManager>
{
    #region Private Constructor
    private TempleteSingletonAdvertisementManager()
    {
    }
    #endregion

    #region Monobehaviour Class Functions

     void Awake()
    {
        AdsController.InitializeBannerAd();
    }

    #endregion


}
