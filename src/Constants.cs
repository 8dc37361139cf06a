/*
 * Holds shared compile-time values: timings, PlayerPrefs keys, the game service base address, and
 * platform id strings for achievements and leaderboards. Per-court keys follow a base-plus-number
 * pattern, so "isCourtUnlocked" plus "3" gives KEY_COURT_3_STATUS.
 */
using UnityEngine;

public class Constants {
	public const float TRANSITION_DELAY = 1.0f;
	public const float TRANSITION_DURATION = 0.5f;
	public const float MAIN_MENU_ITEMS_TRANSITION_DELAY = 3.0f;

	public const string KEY_MUSIC_STATUS = "musicStatus";
	public const string KEY_SOUND_STATUS = "soundStatus";
	public const string KEY_IS_BG_MUSIC_PLAYING = "isBgMusicPlaying";
	public const string KEY_FIRST_TIME_LAUNCH = "isFirstTimeLaunch";
	public const string KEY_SCORE = "score";
	public const string KEY_HIGH_SCORE = "highscore";

	/// <summary>
	/// This is the prefix of KEY_COURT_2_STATUS to KEY_COURT_6_STATUS. Court 1 has no status key
	/// because it is never locked.
	/// </summary>
	public const string KEY_COURT_STATUS_BASE = "isCourtUnlocked";
    public const string KEY_COURT_2_STATUS = "isCourtUnlocked2";
    public const string KEY_COURT_3_STATUS = "isCourtUnlocked3";
    public const string KEY_COURT_4_STATUS = "isCourtUnlocked4";
    public const string KEY_COURT_5_STATUS = "isCourtUnlocked5";
    public const string KEY_COURT_6_STATUS = "isCourtUnlocked6";

	public const string KEY_HIGH_SCORE_COURT_1 = "highscore1";
	public const string KEY_HIGH_SCORE_COURT_2 = "highscore2";
	public const string KEY_HIGH_SCORE_COURT_3 = "highscore3";
	public const string KEY_HIGH_SCORE_COURT_4 = "highscore4";
	public const string KEY_HIGH_SCORE_COURT_5 = "highscore5";
	public const string KEY_HIGH_SCORE_COURT_6 = "highscore6";

	/// <summary>
	/// GetUserInfo writes this same key as a literal.
	/// </summary>
	public const string KEY_FACEBOOK_ID = "facebookId";

	public const string KEY_GAME_UPGRADED = "upgraded";

	public const float DURATION_GOAL_POST_ANIMATION = 10.0f;
	public const float DELAY_GOAL_POST_ANIMATION = 10.0f;

	/// <summary>
	/// RegisterUser appends the endpoint and query string to this value, so it must end with a
	/// slash.
	/// </summary>
	public const string BASE_SERVICE_URL = "http://203.0.113.10/services/hoops_game_service/";

	/// <summary>
	/// Entries 0 to 5 are per court, in court order, and the last two are not tied to a court.
	/// </summary>
	public static string[] Achievements = new string[8] {
		"ACHIEVEMENT_ID_GAMING_ELITE_COURT_1", 
		"ACHIEVEMENT_ID_GAMING_ELITE_COURT_2",
		"ACHIEVEMENT_ID_GAMING_ELITE_COURT_3",
		"ACHIEVEMENT_ID_GAMING_ELITE_COURT_4",
		"ACHIEVEMENT_ID_GAMING_ELITE_COURT_5",
		"ACHIEVEMENT_ID_GAMING_ELITE_COURT_6",
		"ACHIEVEMENT_ID_HOOPS_MASTER",
		"ACHIEVEMENT_ID_HOOPS_GURU"
	};

	/// <summary>
	/// Index 0 is court 1, so index n holds court n + 1.
	/// </summary>
	public static string[] Leaderboards = new string[6] {
		"LEADERBOARD_ID_COURT_1",
		"LEADERBOARD_ID_COURT_2",
		"LEADERBOARD_ID_COURT_3",
		"LEADERBOARD_ID_COURT_4",
		"LEADERBOARD_ID_COURT_5",
		"LEADERBOARD_ID_COURT_6"
	};
}
