/*
 * Plays the courts through the shared game-test helpers and checks what goals, misses and ball
 * contacts lead to: score and high score, saved prefs, achievements and leaderboard posts, sounds,
 * panel fades, the moving hoop, and when the banner and interstitial ads show. Each test enters a
 * court or launches the game near its start.
 */
using GoogleMobileAds.Api;
using UnityEngine;
using Xunit;

public class CourtTests : GameTest
{
	/// <summary>
	/// The court number picks the level, its high-score key and its leaderboard, and the elite
	/// achievement index is one more than the number, so court 3 expects index 4.
	/// </summary>
	[Theory]
	[InlineData(1, 2)]
	[InlineData(2, 3)]
	[InlineData(3, 4)]
	[InlineData(4, 5)]
	[InlineData(5, 6)]
	[InlineData(6, 7)]
	public void ACourtIsPlayedToGameOver(int number, int eliteAchievement)
	{
		Utils.SetHighScore(1, number.ToString());
		EnterCourt(number);
		Assert.True(BannerView.Last.IsShowing);
		Assert.Equal("0", Text("Score"));
		Assert.Equal("1", Text("HighScore"));
		Assert.False(Court._live4.enabled);
		Assert.True(Court._ball3.activeSelf);

		// Sixty-seven goals at three points each give 201, which beats the stored high score of 1.
		Repeat(67, "goal");
		Assert.Equal("201", Text("Score"));
		Do("miss");
		Assert.True(Court._ball2.activeSelf);
		Assert.True(Alpha("Life3") < 1f);
		// The third miss ends the game: the interstitial shows, the banner hides and the
		// high-score clip plays for the new best.
		Do("miss", "miss");

		Assert.True(AdsController.interstitial.IsShowing);
		Assert.False(BannerView.Last.IsShowing);
		Assert.Equal("HighScore", Clip);
		Assert.Contains(Constants.Achievements[1], PlayGames.Achievements.Keys);
		Assert.Contains(Constants.Achievements[eliteAchievement], PlayGames.Achievements.Keys);
		Assert.DoesNotContain(Constants.Achievements[0], PlayGames.Achievements.Keys);
		Assert.Equal(201, PlayGames.Scores[Constants.Leaderboards[number - 1]]);
		Assert.Equal(201, PlayerPrefs.GetInt("highscore" + number));
		Assert.Equal(0f, Alpha("BackPanel"));
		Assert.Equal(0f, Alpha("ScorePanel"));
		// The result panel is checked one second after game over, once it has reached full alpha.
		Do("wait 1");
		Assert.Equal(1f, Alpha("ResultPanel"));
		Assert.Equal("SCORE: 201", Text("ResultScore"));
		Assert.Equal("HIGHSCORE: 201", Text("ResultHighScore"));

		Do("OnLeaderboard");
		Assert.Equal("leaderboard", PlayGames.ShownUI);
		Do("PlayAgain");
		Assert.Equal("Court" + number, Application.loadedLevelName);
		Assert.Equal("0", Text("Score"));
		Assert.Equal("201", Text("HighScore"));
		Do("escape");
		Assert.Equal("Menu", Application.loadedLevelName);
		Assert.False(BannerView.Last.IsShowing);
	}

	[Fact]
	public void ABasketScoresThreeAtTheBackAndTwoOnceTheHoopMoves()
	{
		EnterCourt(1);
		Do("goal");
		Assert.Equal("3", Text("Score"));
		// The first basket gives 3; eleven seconds later a basket adds 2, giving 5.
		Do("wait 11", "goal");
		Assert.Equal("5", Text("Score"));
		Do("wait 9");
		Assert.Equal(32f, Named("GoalPost").transform.position.z);
		// Twenty seconds on, the post has gone from z 32 to z -12, and the next basket counts
		// three again: 5 + 3 = 8.
		Do("wait 20");
		Assert.Equal(-12f, Named("GoalPost").transform.position.z);
		Do("goal");
		Assert.Equal("8", Text("Score"));
	}

	[Fact]
	public void ABasketLandsOnceAndPutsANewBallInPlace()
	{
		EnterCourt(1);
		GameObject ball = Court._ball3;
		Do("goal");
		Assert.True(Named("Net").GetComponent<Animation>().isPlaying);
		Assert.Equal("BallHitAtGround", Clip);
		Assert.Equal("3", Text("Score"));
		Assert.True(Named("ExtraBall(Clone)").activeSelf);
		Assert.True(Named("ExtraBall(Clone)").rigidbody.isKinematic);

		// The ball that scored adds nothing when it touches the floor and costs no ball, so ball
		// two stays hidden.
		Touch(ball, "Floor");
		Assert.Equal("3", Text("Score"));
		Assert.False(Court._ball2.activeSelf);
	}

	[Fact]
	public void TriggersOutOfOrderMakeAMiss()
	{
		EnterCourt(1);
		GameObject ball = Court._ball3;
		CollisionScript collision = ball.GetComponent<CollisionScript>();
		// The triggers fire in the order 1, 3, 2, 4, so the landing scores nothing and counts as a
		// miss.
		foreach (BoxCollider trigger in new[] { collision._collider1, collision._collider3, collision._collider2, collision._collider4 })
			ball.SendMessage("OnTriggerEnter", trigger);
		Touch(ball, "Floor");
		Assert.Equal("0", Text("Score"));
		Assert.True(Court._ball2.activeSelf);
	}

	[Fact]
	public void RimContactsPlayTheirSoundsAndAShortFallIsSilent()
	{
		EnterCourt(1);
		GameObject ball = Court._ball3;
		Touch(ball, "RimBoard");
		Assert.Equal("HitAtRim", Clip);
		Find<AudioSource>().Stop();
		Touch(ball, "Rim");
		Assert.Equal("HitAtRim", Clip);
		Find<AudioSource>().Stop();
		Touch(ball, "Floor");
		Assert.Null(Clip);
	}

	[Fact]
	public void AFourthLandedBallHidesTheOldestAndACourtStartEmptiesTheList()
	{
		EnterCourt(1);
		GameObject first = Court._ball3;
		// Three landed balls stay shown and the fourth hides the first; after PlayAgain the count
		// starts over.
		Repeat(3, "goal");
		Assert.True(first.activeSelf);
		Do("goal");
		Assert.False(first.activeSelf);

		Do("PlayAgain");
		GameObject again = Court._ball3;
		Repeat(3, "goal");
		Assert.True(again.activeSelf);
	}

	[Fact]
	public void AReleasedBallIsPushedByItsDrag()
	{
		EnterCourt(1);
		GameObject ball = Court._ball3;
		// A drag of 0.5 down and 1 back gives forces of 150 up and 300 forward, 300 per unit
		// against the drag, with nothing sideways.
		ball.transform.position = ball.transform.position + new Vector3(0, -0.5f, -1f);
		ball.GetComponent<DrawAndShoot>().BallReleased(0);
		Assert.Equal(0f, ball.rigidbody.force.x);
		Assert.Equal(150f, ball.rigidbody.force.y);
		Assert.Equal(300f, ball.rigidbody.force.z);
	}

	[Fact]
	public void EachSoundPlaysItsClipUnlessSoundIsOff()
	{
		EnterCourt(1);
		SoundControllerScript sound = Find<SoundControllerScript>();
		sound.PlaySoundHitAtRim();
		Assert.Equal("HitAtRim", Clip);
		sound.PlaySoundBallHitAtGround();
		Assert.Equal("BallHitAtGround", Clip);
		sound.PlaySoundBallInNet();
		Assert.Equal("BallInNet", Clip);
		sound.PlaySoundGameOver();
		Assert.Equal("GameOver", Clip);
		sound.PlaySoundHighScore();
		Assert.Equal("HighScore", Clip);

		PlayerPrefs.SetString(Constants.KEY_SOUND_STATUS, "Off");
		Find<AudioSource>().Stop();
		sound.PlaySoundHitAtRim();
		sound.PlaySoundBallHitAtGround();
		sound.PlaySoundBallInNet();
		sound.PlaySoundGameOver();
		sound.PlaySoundHighScore();
		Assert.Null(Clip);
	}

	[Fact]
	public void TheHighScoreIsSavedOnlyWhenBeatenAndTheMenuShowsIt()
	{
		Utils.SetHighScore(50, "1");
		EnterCourt(1);
		// A 3-point game does not beat 50, so the game-over clip plays and 50 stays saved.
		Do("goal", "miss", "miss", "miss");
		Assert.Equal("GameOver", Clip);
		Assert.Equal(50, Utils.GetHighScore("1"));
		Assert.Equal("HIGHSCORE: 50", Text("ResultHighScore"));

		Utils.SetHighScore(2, "1");
		// With the stored best lowered to 2, the same 3 points beat it, and the menu's court-one
		// label shows 3.
		Do("PlayAgain", "goal", "miss", "miss", "miss", "GotoMainMenu");
		Assert.Equal(3, Utils.GetHighScore("1"));
		Assert.Equal("3", Find<ButtonListenersScript>()._highscoreCourt1.text);
	}

	[Fact]
	public void TheBannerShowsOnlyInACourtAndTheInterstitialOnceLoaded()
	{
		Game.Launch();
		Assert.False(BannerView.Last.IsShowing);
		Do("OnCourt1");
		Assert.True(BannerView.Last.IsShowing);
		Do("GotoMainMenu");
		Assert.False(BannerView.Last.IsShowing);

		Do("OnCourt1", "miss", "miss");
		// The third miss comes from ball one landing on the floor, and the interstitial shows only
		// after a further 0.05 seconds.
		Touch(Court._ball1, "Floor");
		Assert.False(BannerView.Last.IsShowing);
		Assert.False(AdsController.interstitial.IsShowing);
		Do("wait 0.05");
		Assert.True(AdsController.interstitial.IsShowing);
	}
}
