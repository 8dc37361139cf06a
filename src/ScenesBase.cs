/*
 * Reads the Instance of the leaderboards, in-app store and advertisement singletons when Unity
 * calls Awake, and keeps each in a private field.
 */
using UnityEngine;

public class ScenesBase : MonoBehaviour {

    private TempleteSingletonLeaderboardsAndAchievements _leaderboards;
    private TempleteSingletonInAppStoreKitManager _inAppStoreKit;
    private TempleteSingletonAdvertisementManager _advertisement;

	void Awake () {

        _leaderboards = TempleteSingletonLeaderboardsAndAchievements.Instance;
        _inAppStoreKit = TempleteSingletonInAppStoreKitManager.Instance;
        _advertisement = TempleteSingletonAdvertisementManager.Instance;
	}
}
