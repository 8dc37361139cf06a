// Stand-in for Google Play Games, sign-in, leaderboards and achievements (plain stand-in). Activate makes
// it Social.Active; it signs in the Google account on this device (AccountName; none: sign-in fails),
// keeps the scores and progress reported to it and records which of its screens was shown.
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SocialPlatforms;

namespace GooglePlayGames
{
	public class PlayGamesPlatform : ISocialPlatform
	{
		public static bool DebugLogEnabled;
		public static string AccountName = "Player";
		static PlayGamesPlatform _instance;
		readonly LocalUser _user = new LocalUser();

		public static PlayGamesPlatform Instance { get { return _instance ?? (_instance = new PlayGamesPlatform()); } }

		public static PlayGamesPlatform Activate()
		{
			Social.Active = Instance;
			return Instance;
		}

		public readonly Dictionary<string, long> Scores = new Dictionary<string, long>();
		public readonly Dictionary<string, double> Achievements = new Dictionary<string, double>();
		public string ShownUI;

		public ILocalUser localUser { get { return _user; } }

		public void SignOut() { _user.authenticated = false; }

		public void ReportScore(long score, string board, Action<bool> callback)
		{
			if (_user.authenticated) Scores[board] = score;
			callback(_user.authenticated);
		}

		public void ReportProgress(string achievementID, double progress, Action<bool> callback)
		{
			if (_user.authenticated) Achievements[achievementID] = progress;
			callback(_user.authenticated);
		}

		public void ShowAchievementsUI() { if (_user.authenticated) ShownUI = "achievements"; }
		public void ShowLeaderboardUI() { if (_user.authenticated) ShownUI = "leaderboard"; }

		class LocalUser : ILocalUser
		{
			public bool authenticated { get; set; }
			public string userName { get; private set; }

			public void Authenticate(Action<bool> callback)
			{
				authenticated = AccountName != null;
				userName = AccountName;
				callback(authenticated);
			}
		}
	}
}
