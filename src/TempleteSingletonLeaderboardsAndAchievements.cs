/*
 * A singleton that instantiates the leaderboard event listener prefab as its own child in Awake.
 * Later, in Start, if TempleteConstants enables it, the singleton turns on Play Games debug
 * logging, activates the platform and asks the local user to sign in.
 */
using UnityEngine;
using GooglePlayGames;

public class TempleteSingletonLeaderboardsAndAchievements : TempleteSingletonBase<TempleteSingletonLeaderboardsAndAchievements>
{
    GameObject leaderboardsAndAchievementsEventListener;
    GameObject leaderboardsAndAchievementsManager;

    private TempleteSingletonLeaderboardsAndAchievements()
    {
    }

    void Awake()
    {
        // EventListener for Leaderboards 
        leaderboardsAndAchievementsEventListener = Instantiate(TempleteResourceUtility.LeaderboardsAndAchievementsEventListenerPrefab()) as GameObject;
        // Because the listener is parented under this object, it is destroyed along with the
        // singleton.
        leaderboardsAndAchievementsEventListener.transform.parent = this.transform;
    }

    void Start()
    {
        // Call this function to check for gamecenter activation at launch
        if (TempleteConstants.CheckGameCenterActivationAtLaunch)
        {
            PlayGamesPlatform.DebugLogEnabled = true;
            // Activate the Play Games Platform
            PlayGamesPlatform.Activate();
            // Activate must run first so that the Social calls made during sign-in go through Play
            // Games.
            TempleteUtilityLeaderboardsAndAchievements.AuthenticatePlayerForLeaderboardsAndAchievements();
        }
    }
}
