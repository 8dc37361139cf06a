/*
 * Checks the menu scene: what a launch sets up, how its panels tween, loading each court and going
 * back, unlocking a locked court by video, and pausing. Tests drive the game with relay lines that
 * name taps, waits or events, then read the results from scene objects, PlayerPrefs and the
 * service singletons.
 */
using GoogleMobileAds.Api;
using GooglePlayGames;
using UnityEngine;
using Xunit;

public class MenuTests : GameTest
{
	[Fact]
	public void LaunchLoadsTheMenuWithItsServicesReady()
	{
		// High scores are keyed by the court number as a string. Court 2 stays locked, so its
		// stored 4 is expected to show as "-", while courts 1 and 3 show 7 and 5.
		Utils.UnlockCourt(3);
		Utils.SetHighScore(7, "1");
		Utils.SetHighScore(5, "3");
		Utils.SetHighScore(4, "2");
		Game.Launch();

		Assert.Equal("Menu", Application.loadedLevelName);
		TempleteSingletonLeaderboardsAndAchievements leaderboards = Find<TempleteSingletonLeaderboardsAndAchievements>();
		Assert.Same(leaderboards.transform, Named("GameCenterEventListener(Clone)").transform.parent);
		Assert.Same(PlayGames, Social.Active);
		Assert.True(Social.localUser.authenticated);
		Assert.Same(Find<TempleteSingletonInAppStoreKitManager>().transform, Named("InAppsEventListener(Clone)").transform.parent);
		Assert.True(TempleteSingletonInAppStoreKitManager.Instance.isReadyForRequests());
		Assert.NotNull(Find<TempleteSingletonAdvertisementManager>());
		Assert.True(BannerView.Last.IsLoaded);
		Assert.False(BannerView.Last.IsShowing);

		ButtonListenersScript menu = Find<ButtonListenersScript>();
		Assert.True(menu._facebookConnect.gameObject.activeSelf);
		Assert.True(menu._fbCaution.gameObject.activeSelf);
		Assert.False(menu._facebookLogout.gameObject.activeSelf);
		Assert.Equal("Court3", menu._court3.GetComponentInChildren<UISprite>().spriteName);
		Assert.Equal("Court3", menu._court3.normalSprite);
		Assert.Equal("CourtLocked", menu._court2.GetComponentInChildren<UISprite>().spriteName);
		Assert.Equal("7", menu._highscoreCourt1.text);
		Assert.Equal("5", menu._highscoreCourt3.text);
		Assert.Equal("-", menu._highscoreCourt2.text);

		// A trip to a court and back must reuse the leaderboard singleton and leave a single store
		// manager.
		Do("OnCourt1", "GotoMainMenu");
		Assert.Same(leaderboards, Find<TempleteSingletonLeaderboardsAndAchievements>());
		Assert.Single(UnityPlayer.Objects, o => o.name == "TempleteSingletonInAppStoreKitManager");
	}

	[Fact]
	public void PanelsComeInAndGoOut()
	{
		Game.Launch();
		// The one-second wait lets each tween finish: a shown panel ends at alpha 1, a hidden one
		// at 0, and stage selection slides out to x 1280.
		Do("OnPlay", "wait 1");
		Assert.Equal(1f, Alpha("StageSelection"));
		Assert.Equal(0f, Named("StageSelection").transform.localPosition.x);
		Do("OnBackStageSelection", "wait 1");
		Assert.Equal(0f, Alpha("StageSelection"));
		Assert.Equal(1280f, Named("StageSelection").transform.localPosition.x);
		Do("OnOptions", "wait 1");
		Assert.Equal(1f, Alpha("Options"));
		Do("OnOptionsClose", "wait 1");
		Assert.Equal(0f, Alpha("Options"));
	}

	[Theory]
	[InlineData(1)]
	[InlineData(2)]
	[InlineData(3)]
	[InlineData(4)]
	[InlineData(5)]
	[InlineData(6)]
	public void AnUnlockedCourtLoadsAndInGameBackLoadsTheMenu(int number)
	{
		EnterCourt(number);
		Assert.Equal("Court" + number, Application.loadedLevelName);
		Assert.Equal(number, Application.loadedLevel);
		Assert.Equal("Court" + number + "Controller", ((object)Court).GetType().Name);

		Game.Launch();
		ButtonListenersScript first = Find<ButtonListenersScript>();
		// In-game back reloads level 0, so a new ButtonListenersScript replaces the first.
		Do("OnInGameBack");
		Assert.Equal(0, Application.loadedLevel);
		Assert.NotSame(first, Find<ButtonListenersScript>());
	}

	[Theory]
	[InlineData(2)]
	[InlineData(3)]
	[InlineData(4)]
	[InlineData(5)]
	[InlineData(6)]
	public void ALockedCourtPlaysAVideoThatUnlocksExactlyIt(int number)
	{
		Game.Launch();
		// A skipped video must leave the court locked. A watched one unlocks only that court,
		// keeps the menu loaded and swaps that court's button sprite away from CourtLocked.
		UnityAds.Skips = true;
		Do("OnCourt" + number);
		Assert.False(Utils.IsCourtUnlocked(number));
		UnityAds.Skips = false;
		Do("OnCourt" + number);

		Assert.Equal("Menu", Application.loadedLevelName);
		ButtonListenersScript menu = Find<ButtonListenersScript>();
		for (int n = 2; n <= 6; n++)
		{
			Assert.Equal(n == number, Utils.IsCourtUnlocked(n));
			UIButton button = (UIButton)typeof(ButtonListenersScript).GetField("_court" + n).GetValue(menu);
			Assert.Equal(n == number ? "Court" + n : "CourtLocked", button.GetComponentInChildren<UISprite>().spriteName);
		}
		Assert.Equal(1, PlayerPrefs.GetInt("isCourtUnlocked" + number));

		Do("OnCourt" + number);
		Assert.Equal("Court" + number, Application.loadedLevelName);
	}

	[Fact]
	public void PauseResumesTimeAndSetsTheVideoDelegatesAgain()
	{
		Game.Launch();
		Time.timeScale = 0f;
		// With time stopped and the video delegate cleared, pause must restore time and set the
		// delegates again, so the next video still unlocks court 2.
		UnityAds.setVideoCompletedDelegate(null);
		Do("pause");
		Assert.Equal(1f, Time.timeScale);
		Do("OnCourt2");
		Assert.True(Utils.IsCourtUnlocked(2));

		Do("OnCourt2");
		Time.timeScale = 0f;
		Do("pause");
		Assert.Equal(1f, Time.timeScale);
	}
}
