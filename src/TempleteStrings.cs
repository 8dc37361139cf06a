using UnityEngine;

/// <summary>
///This class holds the string values 
/// </summary>
public static class TempleteStrings
{
    // path to Leaderboards, in inapp , Ads Prafabs
 public readonly static string RESOURCE_PATH_FOR_PLUGINS_PREFABS = "PluginsPrefabs/";
 /// <summary>
 /// Each name is joined to the folder above, for example PluginsPrefabs/InAppsEventListener.
 /// </summary>
 public readonly static string RESOURCE_NAME_FOR_LEADERBOARDSANDACHIEVEMENTS_EVENTLISTENER = "GameCenterEventListener";
 public readonly static string RESOURCE_NAME_FOR_INAPPS_EVENTLISTENER = "InAppsEventListener";
 public readonly static string RESOURCE_NAME_FOR_APPLIFIER_MANAGER = "ApplifierImpactMobile";
 
    // Inapp purchase Id's 
 public static readonly string[] INAPP_STORE_KIT_IDS_FOR_IOS = new string[]{
     "com.bravavex.fastbreak.fourlives2"
 };
 public readonly static string INAPP_KEY_ANDROID = "YOUR_ANDROID_LICENSE_KEY";
 
    // GameCenter Key's for Leader Boards and Achievements
 public readonly static string[] GAME_CENTER_IDS_FOR_ANDROID = new string[]
 {
     "FILL THIS ARRAY WITH YOUR IDS", 
     "FILL THIS ARRAY WITH YOUR IDS"
 };
}
