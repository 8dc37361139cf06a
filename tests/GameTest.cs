// Drives the game as the example does: its levels, taps, goal and miss relays and frames, with the
// network stand-in reached through http_proxy. The engine stand-in is global state: tests run one at a time.
using System;
using System.Linq;
using System.Reflection;
using GooglePlayGames;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

public abstract class GameTest
{
	protected GameTest()
	{
		PlayerPrefs.DeleteAll();
		FB.Logout();
		FB.DeviceAccount = null;
		IAP.AnswerPaidForTest(null);
		UnityAds.Skips = false;
		PlayGamesPlatform.AccountName = "Player";
		PlayGamesPlatform.Instance.SignOut();
		typeof(AdsController).GetField("bannerView", BindingFlags.NonPublic | BindingFlags.Static).SetValue(null, null);
		AdsController.interstitial = null;
		Time.timeScale = 1f;
		Game.StartNetwork();
	}

	protected static PlayGamesPlatform PlayGames { get { return PlayGamesPlatform.Instance; } }

	protected static void Do(params string[] lines)
	{
		foreach (string line in lines) Game.Relay(line);
	}

	protected static void Repeat(int times, string line)
	{
		for (int i = 0; i < times; i++) Game.Relay(line);
	}

	protected static T Find<T>() where T : UnityEngine.Object { return UnityEngine.Object.FindObjectOfType<T>(); }

	protected static GameObject Named(string name) { return UnityPlayer.Objects.First(o => o.name == name); }

	protected static string Text(string label) { return Named(label).GetComponent<UILabel>().text; }

	protected static float Alpha(string name) { return Named(name).GetComponent<UIRect>().alpha; }

	protected static string Clip { get { AudioSource source = Find<AudioSource>(); return source.isPlaying ? source.clip.name : null; } }

	// The ball touches the floor, rim or board of that name.
	protected static void Touch(GameObject ball, string surface)
	{
		ball.SendMessage("OnCollisionEnter", new Collision(Named(surface).GetComponent<BoxCollider>()));
	}

	// The court's controller, whose public fields its scene wires.
	protected static dynamic Court { get { return Named("Court").GetComponents<MonoBehaviour>()[0]; } }

	protected static void EnterCourt(int number)
	{
		if (number > 1) Utils.UnlockCourt(number);
		Game.Launch();
		Do("OnCourt" + number);
	}
}
