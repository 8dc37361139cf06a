/*
 * Checks the online paths: FB connect and logout with registration on the score service, the
 * friends ranking on the result screen, and game over when logged out or when the server can't be
 * reached. It also covers paid upgrades and restores, and Play Games reporting with and without
 * sign-in. Relay lines set up the FB account, its friends and their scores before launch, and Ask
 * reads the service back.
 */
using System;
using UnityEngine;
using Xunit;

public class OnlineTests : GameTest
{
	/// <summary>
	/// Reads a service answer directly, to check what the game sent.
	/// </summary>
	static string Ask(string service) { return new WWW(Constants.BASE_SERVICE_URL + service).text; }

	[Fact]
	public void FacebookConnectRegistersThePlayerAndLogoutShowsConnectAgain()
	{
		Do("facebook 100 Ann ann@example.org 200 300", "score 200 1 10");
		Game.Launch();
		ButtonListenersScript menu = Find<ButtonListenersScript>();
		menu.OnFacebookConnect();
		// Connecting stops time until the login settles; after the 1.5 second wait, time runs
		// again and the logout button replaces connect.
		Assert.Equal(0f, Time.timeScale);
		Do("wait 1.5");
		Assert.Equal(1f, Time.timeScale);
		Assert.True(FB.IsLoggedIn);
		Assert.False(menu._facebookConnect.gameObject.activeSelf);
		Assert.True(menu._facebookLogout.gameObject.activeSelf);
		Assert.Equal("100", PlayerPrefs.GetString(Constants.KEY_FACEBOOK_ID));
		// Player 100's level 1 ranking lists friend 200, so connecting registered the player
		// together with the account's friend list.
		Assert.Contains("\"api_id\":\"200\"", Ask("get_friend_by_score_rank.json?api_id=100&level=1"));

		Game.Launch();
		menu = Find<ButtonListenersScript>();
		Assert.False(menu._facebookConnect.gameObject.activeSelf);
		Assert.True(menu._facebookLogout.gameObject.activeSelf);

		Do("OnFacebookLogout");
		Assert.False(FB.IsLoggedIn);
		Assert.True(menu._facebookConnect.gameObject.activeSelf);
		Assert.False(menu._facebookLogout.gameObject.activeSelf);

		FB.DeviceAccount = new FB.Account { Id = "101", FirstName = "Al" };
		FB.DeviceAccount.Friends["200"] = "Friend 200";
		Do("OnFacebookConnect", "wait 1.5");
		Assert.Contains("\"api_id\":\"200\"", Ask("get_friend_by_score_rank.json?api_id=101&level=1"));
	}

	[Theory]
	[InlineData(1)]
	[InlineData(2)]
	[InlineData(3)]
	[InlineData(4)]
	[InlineData(5)]
	[InlineData(6)]
	public void GameOverFillsTheFriendsRanking(int number)
	{
		string player = "4" + number;
		// Friends 51 and 52 score 30 and 5 here, and 53 has no score. Four goals at 3 points give
		// the player 12, so the expected rows are friend 30 at rank 1, the player at 2, friend 5
		// at rank 3, and no third friend row.
		Do("facebook " + player + " Bo bo@example.org 51 52 53", "score 51 " + number + " 30", "score 52 " + number + " 5");
		Game.Launch();
		Do("OnFacebookConnect", "wait 1.5");
		if (number > 1) Utils.UnlockCourt(number);
		Do("OnCourt" + number, "goal", "goal", "goal", "goal", "miss", "miss", "miss", "wait 1");

		Assert.True(Named("Friend2").activeSelf);
		Assert.False(Named("Friend3").activeSelf);
		Assert.Equal("1", Text("Friend1Rank"));
		Assert.Equal("30", Text("Friend1Score"));
		Assert.Equal("3", Text("Friend2Rank"));
		Assert.Equal("5", Text("Friend2Score"));
		Assert.NotNull(Named("Friend2Picture").GetComponent<UITexture>().mainTexture);
		Assert.True(Named("Me").activeSelf);
		Assert.Equal("2", Text("MeRank"));
		Assert.Equal("12", Text("MeScore"));
		Assert.NotNull(Named("MePicture").GetComponent<UITexture>().mainTexture);
	}

	[Fact]
	public void LoggedOutGameOverSendsNothingAndAnUnreachableServerStillEndsTheGame()
	{
		// A stored id without a login must not post a score: player 62, registered with friend 61,
		// then gets an empty ranking.
		PlayerPrefs.SetString(Constants.KEY_FACEBOOK_ID, "61");
		EnterCourt(1);
		Do("goal", "miss", "miss", "miss", "wait 1");
		Assert.False(Named("Me").activeSelf);
		Ask("register_user.json?api_id=62&friendlist[]=61");
		Assert.Equal("{\"data\":[]}", Ask("get_friend_by_score_rank.json?api_id=62&level=1"));

		Do("facebook 63 Cy cy@example.org 64", "score 64 1 9");
		// Both proxy variables are cleared so the service can't be reached, and they are put back
		// in finally because later tests reach the service through http_proxy.
		string proxy = Environment.GetEnvironmentVariable("http_proxy");
		string upperProxy = Environment.GetEnvironmentVariable("HTTP_PROXY");
		Environment.SetEnvironmentVariable("http_proxy", null);
		Environment.SetEnvironmentVariable("HTTP_PROXY", null);
		try
		{
			Game.Launch();
			Do("OnFacebookConnect", "wait 1.5", "OnCourt1", "goal", "miss", "miss", "miss", "wait 1");
		}
		finally
		{
			Environment.SetEnvironmentVariable("http_proxy", proxy);
			Environment.SetEnvironmentVariable("HTTP_PROXY", upperProxy);
		}
		// With no answer, the player's row shows an empty rank, no friend rows appear, and the
		// result panel still shows one goal's 3 points.
		Assert.True(Named("Me").activeSelf);
		Assert.Equal("", Text("MeRank"));
		Assert.False(Named("Friend1").activeSelf);
		Assert.Equal(1f, Alpha("ResultPanel"));
		Assert.Equal("SCORE: 3", Text("ResultScore"));
	}

	[Fact]
	public void AnUnpaidUpgradeFailsAndAPaidOneGivesFourLives()
	{
		Game.Launch();
		ButtonListenersScript menu = Find<ButtonListenersScript>();
		UICamera camera = Find<UICamera>();
		// A zero mask shuts off input. The failed purchase hides the indicator after a short wait
		// and restores input to the NGUI layer alone.
		camera.eventReceiverMask = 0;
		menu.OnUpgrade();
		Assert.True(Handheld.activityIndicatorShown);
		Do("wait 0.05");
		Assert.False(Handheld.activityIndicatorShown);
		Assert.Equal(1 << LayerMask.NameToLayer("NGUI"), (int)camera.eventReceiverMask);
		Assert.False(Utils.GetGameIsUpgraded());

		// Once the store answers paid for the first iOS product, a court shows a fourth life and
		// starts from _ball4. A goal's extra ball spawns at that start, and the result waits for
		// the fourth miss.
		IAP.AnswerPaidForTest(TempleteStrings.INAPP_STORE_KIT_IDS_FOR_IOS[0]);
		Do("OnUpgrade");
		Assert.True(Utils.GetGameIsUpgraded());
		Do("OnCourt1");
		Assert.True(Court._live4.enabled);
		Assert.True(Court._ball4.activeSelf);
		Assert.False(Court._ball3.activeSelf);
		Vector3 start = Court._ball4.transform.position;
		Do("goal");
		Assert.Equal(start, Named("ExtraBall(Clone)").transform.position);
		Do("miss", "miss", "miss");
		Assert.Equal("", Text("ResultScore"));
		Do("miss");
		Assert.Equal("SCORE: 3", Text("ResultScore"));
	}

	[Fact]
	public void RestoreFindsOnlyWhatWasBought()
	{
		Game.Launch();
		Do("OnRestorePurchase");
		Assert.False(Handheld.activityIndicatorShown);
		Assert.False(Utils.GetGameIsUpgraded());

		IAP.AnswerPaidForTest(TempleteStrings.INAPP_STORE_KIT_IDS_FOR_IOS[0]);
		Do("OnRestorePurchase");
		Assert.True(Utils.GetGameIsUpgraded());
	}

	[Fact]
	public void SignedInPlayGamesTakesReportsAndShowsItsScreens()
	{
		Game.Launch();
		Do("OnLeaderboard");
		Assert.Equal("leaderboard", PlayGames.ShownUI);
		Do("OnAchievements");
		Assert.Equal("achievements", PlayGames.ShownUI);
		TempleteUtilityLeaderboardsAndAchievements.LoadLeaderboardById(0);
		Assert.Equal("leaderboard", PlayGames.ShownUI);
		TempleteUtilityLeaderboardsAndAchievements.PostScoreToLeaderboards(10, "board");
		Assert.Equal(10, PlayGames.Scores["board"]);
		TempleteUtilityLeaderboardsAndAchievements.PostTimeToLeaderboards("1:02:30", "race");
		// 62300 matches one minute, two seconds and 30 hundredths, counted in milliseconds.
		Assert.Equal(62300, PlayGames.Scores["race"]);
		TempleteUtilityLeaderboardsAndAchievements.SetAchievemet("elite", 50f);
		Assert.Equal(50, PlayGames.Achievements["elite"]);
		Assert.Equal("Player", TempleteUtilityLeaderboardsAndAchievements.GetUserName());
	}

	[Fact]
	public void WithoutSignInNothingIsReportedOrShown()
	{
		// With no account name, screens, scores and achievements are dropped, and GetUserName
		// falls back to "Me".
		GooglePlayGames.PlayGamesPlatform.AccountName = null;
		Game.Launch();
		PlayGames.ShownUI = null;
		Do("OnLeaderboard", "OnAchievements");
		Assert.Null(PlayGames.ShownUI);
		TempleteUtilityLeaderboardsAndAchievements.PostScoreToLeaderboards(10, "unsigned");
		TempleteUtilityLeaderboardsAndAchievements.PostTimeToLeaderboards("0:01:00", "unsigned");
		TempleteUtilityLeaderboardsAndAchievements.SetAchievemet("unsigned", 100f);
		Assert.False(PlayGames.Scores.ContainsKey("unsigned"));
		Assert.False(PlayGames.Achievements.ContainsKey("unsigned"));
		Assert.Equal("Me", TempleteUtilityLeaderboardsAndAchievements.GetUserName());
	}
}
