/*
 * Loads plugin prefabs from Resources by joining a shared folder path from TempleteStrings with a
 * name for each prefab, then casts the result to GameObject.
 */
using UnityEngine;

public static class TempleteResourceUtility
{

    // INAPP PREFAB LOAD SCRIPT
    public static GameObject GetInAppsEventListenerPrefab()
    {
        // The path here is "PluginsPrefabs/InAppsEventListener". A missing asset makes
        // Resources.Load return null, and the cast passes that null through.
        return (GameObject)Resources.Load(TempleteStrings.RESOURCE_PATH_FOR_PLUGINS_PREFABS + TempleteStrings.RESOURCE_NAME_FOR_INAPPS_EVENTLISTENER);
    }

    // LEADERBOARDS PREFAB LOAD SCRIPT
    public static GameObject LeaderboardsAndAchievementsEventListenerPrefab()
    {
        return (GameObject)Resources.Load(TempleteStrings.RESOURCE_PATH_FOR_PLUGINS_PREFABS + TempleteStrings.RESOURCE_NAME_FOR_LEADERBOARDSANDACHIEVEMENTS_EVENTLISTENER);
    }

    // ADVERTISEMENT PREFAB LOAD SCRIPT
    public static GameObject GetAdsApplifierImpact()
    {
        return (GameObject)Resources.Load(TempleteStrings.RESOURCE_PATH_FOR_PLUGINS_PREFABS + TempleteStrings.RESOURCE_NAME_FOR_APPLIFIER_MANAGER);
    }

}
