// The game's start: does Unity's part. It starts the network stand-in and points http_proxy at it,
// launches the menu, then relays each input line as Unity would and prints what the screen shows,
// what lies over the game and the sounds played.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;
using GoogleMobileAds.Api;
using GooglePlayGames;
using UnityEngine;

/// <summary>
/// This drives the game from text lines, one command per line, and prints the screen after each
/// one.
/// </summary>
public static class Game
{
	public const float FrameLength = 0.05f;
	static GameNetwork _network;
	/// <summary>
	/// These are the balls already thrown. Shoot picks the last active ball not in this set, so a
	/// ball that was already thrown is never thrown again. Launch empties the set.
	/// </summary>
	static readonly HashSet<GameObject> _shot = new HashSet<GameObject>();

	// The network stand-in starts once, and http_proxy points at it before any request.
	public static void StartNetwork()
	{
		if (_network != null) return;
		_network = new GameNetwork();
		_network.Start();
		Environment.SetEnvironmentVariable("http_proxy", _network.Url);
	}

	public static void Launch()
	{
		StartNetwork();
		UnityPlayer.Levels = Levels.All();
		_shot.Clear();
		UnityPlayer.Launch();
		UnityPlayer.Frame(FrameLength);
	}

	public static void Relay(string line)
	{
		// This assumes at least one word, and words[0] throws on a blank line. Main skips blank
		// lines before calling this.
		string[] words = line.Split(new[] { ' ' }, StringSplitOptions.RemoveEmptyEntries);
		switch (words[0])
		{
			case "goal":
			case "miss":
				Shoot(words[0] == "goal");
				break;
			case "wait":
				// "wait" runs its own frames and returns, so no extra frame follows it.
				UnityPlayer.Run(float.Parse(words[1], CultureInfo.InvariantCulture), FrameLength);
				return;
			case "escape":
				UnityPlayer.PressKey(KeyCode.Escape);
				break;
			case "pause":
				UnityPlayer.Pause(true);
				break;
			case "facebook":
				FB.DeviceAccount = new FB.Account { Id = words[1], FirstName = words[2], Email = words[3] };
				foreach (string friend in words.Skip(4)) FB.DeviceAccount.Friends[friend] = "Friend " + friend;
				break;
			case "score":
				// This takes the words as: score, id, level, score value. For example, "score 42 4
				// 17" sends api_id 42, level 4 and score 17.
				new WWW(Constants.BASE_SERVICE_URL + "update_user_score.json?key=1234567890&api_id=" + words[1] + "&score=" + words[3] + "&level=" + words[2]);
				break;
			default:
				Tap(words[0]);
				break;
		}
		UnityPlayer.Frame(FrameLength);
	}

	// A tap on the button wired to the handler: NGUI calls it on the level's script that has it.
	static void Tap(string handler)
	{
		foreach (GameObject go in UnityPlayer.Objects.Where(o => o.activeInHierarchy))
			foreach (MonoBehaviour script in go.GetComponents<MonoBehaviour>())
			{
				MethodInfo method = script.GetType().GetMethod(handler, BindingFlags.Public | BindingFlags.Instance, null, Type.EmptyTypes, null);
				if (method == null) continue;
				try { method.Invoke(script, null); }
				catch (TargetInvocationException e) { Console.WriteLine(e.InnerException); }
				// Only the first script with a matching public parameterless method gets the tap.
				// A handler that throws still counts, and its exception is printed.
				return;
			}
		Console.WriteLine("No button is wired to " + handler + " here.");
	}

	// The player drags the ball in play and lets go; then the physics' outcome reaches the ball.
	static void Shoot(bool goal)
	{
		GameObject ball = UnityPlayer.Objects.LastOrDefault(o => o.activeInHierarchy && o.GetComponent<DrawAndShoot>() != null && !_shot.Contains(o));
		if (ball == null)
		{
			Console.WriteLine("No ball in play.");
			return;
		}
		_shot.Add(ball);
		ball.transform.position = ball.transform.position + new Vector3(0, -0.5f, -1f);
		ball.GetComponent<DrawAndShoot>().BallReleased(0);
		CollisionScript collision = ball.GetComponent<CollisionScript>();
		if (goal)
			foreach (BoxCollider trigger in new[] { collision._collider1, collision._collider2, collision._collider3, collision._collider4 })
				ball.SendMessage("OnTriggerEnter", trigger);
		GameObject floor = UnityPlayer.Objects.First(o => o.tag == "Floor");
		// The ball is set to height 0.12 and then hits the floor. A miss skips the triggers and
		// only lands.
		ball.transform.position = new Vector3(ball.transform.position.x, 0.12f, ball.transform.position.z);
		ball.SendMessage("OnCollisionEnter", new Collision(floor.GetComponent<BoxCollider>()));
	}

	public static void Show()
	{
		Console.WriteLine("[" + Application.loadedLevelName + "]");
		foreach (GameObject go in UnityPlayer.Objects)
		{
			UIPanel panel = go.GetComponent<UIPanel>();
			if (panel != null) Console.WriteLine("  panel " + go.name + ": alpha " + panel.alpha.ToString("0.##", CultureInfo.InvariantCulture));
			if (!go.activeInHierarchy) continue;
			UILabel label = go.GetComponent<UILabel>();
			if (label != null) Console.WriteLine("  " + go.name + ": " + label.text);
			UIButton button = go.GetComponent<UIButton>();
			UISprite sprite = go.GetComponentInChildren<UISprite>();
			if (button != null) Console.WriteLine("  button " + go.name + ": " + (sprite != null ? sprite.spriteName : button.normalSprite));
		}
		// Textures are listed after the other objects, and only enabled ones on active objects.
		foreach (UITexture texture in UnityPlayer.Objects.Where(o => o.activeInHierarchy).Select(o => o.GetComponent<UITexture>()).Where(t => t != null && t.enabled))
			Console.WriteLine("  texture " + texture.name + ": alpha " + texture.alpha.ToString("0.##", CultureInfo.InvariantCulture));
		List<string> over = new List<string>();
		if (BannerView.Last != null && BannerView.Last.IsShowing) over.Add("banner ad");
		if (AdsController.interstitial != null && AdsController.interstitial.IsShowing) over.Add("interstitial ad");
		if (PlayGamesPlatform.Instance.ShownUI != null) over.Add("Play Games " + PlayGamesPlatform.Instance.ShownUI);
		// This is cleared after each Show, so each Play Games screen is reported once.
		PlayGamesPlatform.Instance.ShownUI = null;
		if (Handheld.activityIndicatorShown) over.Add("activity indicator");
		if (over.Count > 0) Console.WriteLine("  over the game: " + string.Join(", ", over));
		if (UnityPlayer.Played.Count > 0) Console.WriteLine("  sounds: " + string.Join(", ", UnityPlayer.Played.Select(c => c.name)));
		// Sounds are cleared too, so each Show lists only what played since the last one.
		UnityPlayer.Played.Clear();
	}

	static void Main(string[] args)
	{
		// An argument names a script file; without one, commands come from standard input.
		TextReader input = args.Length > 0 ? File.OpenText(args[0]) : Console.In;
		Launch();
		Show();
		string line;
		while ((line = input.ReadLine()) != null)
		{
			line = line.Trim();
			// Lines starting with # are comments in the script.
			if (line.Length == 0 || line.StartsWith("#")) continue;
			Console.WriteLine("> " + line);
			Relay(line);
			Show();
		}
	}
}
