// The levels of the game's build, by build index: 0 the menu, 1 to 6 the courts. Each builds the
// objects its scripts need, wired and in the state its scene would leave them.
using System;
using System.Collections.Generic;
using UnityEngine;

public static class Levels
{
	public static List<UnityPlayer.Level> All()
	{
		// The list index equals the build index: 0 is Menu, and 1 to 6 are Court1 to Court6.
		List<UnityPlayer.Level> levels = new List<UnityPlayer.Level> { new UnityPlayer.Level("Menu", BuildMenu) };
		for (int n = 1; n <= 6; n++)
		{
			// Each lambda must get its own copy of the court number. A for loop shares one
			// variable across passes, so without the copy every lambda would see 7.
			int court = n;
			levels.Add(new UnityPlayer.Level("Court" + court, () => BuildCourt(court)));
		}
		return levels;
	}

	static GameObject Make(string name, GameObject parent, bool active = true)
	{
		GameObject go = new GameObject(name);
		if (parent != null) go.transform.parent = parent.transform;
		go.SetActive(active);
		return go;
	}

	static T Add<T>(string name, GameObject parent, bool active = true) where T : Component
	{
		return Make(name, parent, active).AddComponent<T>();
	}

	static UILabel Label(string name, GameObject parent, string text)
	{
		UILabel label = Add<UILabel>(name, parent);
		label.text = text;
		return label;
	}

	static UIButton Button(string name, GameObject parent, bool active = true)
	{
		UIButton button = Add<UIButton>(name, parent, active);
		button.normalSprite = button.pressedSprite = name;
		return button;
	}

	/// <summary>
	/// This fades alpha from 0 to 1 over TRANSITION_DURATION. The factor sets both the tween's
	/// position and the current alpha, so 0 starts hidden and 1 starts fully shown. PlayForward
	/// shows and PlayReverse hides.
	/// </summary>
	static TweenAlpha Fade(UIRect rect, float factor)
	{
		TweenAlpha fade = rect.gameObject.AddComponent<TweenAlpha>();
		fade.from = 0f;
		fade.to = 1f;
		fade.duration = Constants.TRANSITION_DURATION;
		fade.tweenFactor = factor;
		rect.alpha = factor;
		return fade;
	}

	// A panel that slides in from the right and fades in, out of sight at first.
	static UIPanel SlidingPanel(string name, GameObject parent)
	{
		UIPanel panel = Add<UIPanel>(name, parent);
		Fade(panel, 0f);
		TweenPosition slide = panel.gameObject.AddComponent<TweenPosition>();
		slide.from = new Vector3(1280, 0, 0);
		slide.to = Vector3.zero;
		slide.duration = Constants.TRANSITION_DURATION;
		// The panel starts 1280 units to the right and slides to the origin when played forward.
		panel.transform.localPosition = slide.from;
		return panel;
	}

	static void BuildMenu()
	{
		GameObject root = Make("UI Root", null);
		UICamera camera = Add<UICamera>("Camera", root);
		camera.gameObject.layer = LayerMask.NameToLayer("NGUI");
		// Only the camera's own layer receives events. If the layer is n, the mask is 1 << n.
		camera.eventReceiverMask = 1 << camera.gameObject.layer;
		GameObject scripts = Make("Scripts", root);
		scripts.AddComponent<ScenesBase>();
		ButtonListenersScript buttons = scripts.AddComponent<ButtonListenersScript>();
		NavigationControllerScript navigation = scripts.AddComponent<NavigationControllerScript>();
		buttons._navigationControllerScript = navigation;
		buttons.GUICamera = camera;
		Add<UIPanel>("MainMenu", root);
		navigation._stageSelectionPanel = SlidingPanel("StageSelection", root);
		navigation._optionsPanel = SlidingPanel("Options", root);
		GameObject stages = navigation._stageSelectionPanel.gameObject;
		// These arrays have seven slots so the index equals the court number. Slot 0 stays empty.
		UIButton[] courts = new UIButton[7];
		UILabel[] highScores = new UILabel[7];
		for (int n = 1; n <= 6; n++)
		{
			courts[n] = Button("Court" + n, stages);
			// Courts 2 to 6 start locked. Their child Image sprite is what Show prints in place of
			// the button's sprite. Court 1 is always open.
			if (n > 1)
			{
				courts[n].normalSprite = courts[n].pressedSprite = "CourtLocked";
				Add<UISprite>("Image", courts[n].gameObject).spriteName = "CourtLocked";
			}
			highScores[n] = Label("HighscoreCourt" + n, stages, "-");
		}
		buttons._court2 = courts[2];
		buttons._court3 = courts[3];
		buttons._court4 = courts[4];
		buttons._court5 = courts[5];
		buttons._court6 = courts[6];
		buttons._highscoreCourt1 = highScores[1];
		buttons._highscoreCourt2 = highScores[2];
		buttons._highscoreCourt3 = highScores[3];
		buttons._highscoreCourt4 = highScores[4];
		buttons._highscoreCourt5 = highScores[5];
		buttons._highscoreCourt6 = highScores[6];
		buttons._facebookConnect = Button("FacebookConnect", root);
		// The logout button starts inactive.
		buttons._facebookLogout = Button("FacebookLogout", root, false);
		buttons._fbCaution = Add<UITexture>("FacebookCaution", root);
		buttons._restorePurchase = Button("RestorePurchase", navigation._optionsPanel.gameObject);
		Button("Upgrade", navigation._optionsPanel.gameObject);
	}

	// The six courts share their field names: one builder serves all six.
	static void BuildCourt(int number)
	{
		GameObject root = Make("UI Root", null);
		// The controller type is found by name, as Court{n}Controller. The six controllers share
		// field names but no common type, so dynamic lets the same assignments serve each.
		dynamic court = Make("Court", null).AddComponent(typeof(ScenesBase).Assembly.GetType("Court" + number + "Controller"));

		SoundControllerScript sound = Add<SoundControllerScript>("SoundController", null);
		sound.gameObject.AddComponent<AudioSource>();
		sound._soundHitAtRim = new AudioClip("HitAtRim");
		sound._soundBallHitAtGround = new AudioClip("BallHitAtGround");
		sound._soundBallInNet = new AudioClip("BallInNet");
		sound._soundGameOver = new AudioClip("GameOver");
		sound._soundHighScore = new AudioClip("HighScore");
		court._soundController = sound;

		GameObject goalPost = Make("GoalPost", null);
		// Z -12 here matches rimStartPositionZ in the court controller, so the rim starts where it
		// returns to.
		goalPost.transform.position = new Vector3(0, 3, -12);
		BoxCollider[] triggers = new BoxCollider[4];
		for (int i = 0; i < 4; i++) triggers[i] = Add<BoxCollider>("Trigger" + (i + 1), goalPost);
		Animation net = Add<Animation>("Net", goalPost);
		Add<BoxCollider>("Rim", goalPost).tag = "Rim";
		Add<BoxCollider>("RimBoard", goalPost).tag = "RimBoard";
		Add<BoxCollider>("Floor", null).tag = "Floor";
		court._goalPost = goalPost;

		GameObject balls = Make("Balls", null);
		balls.transform.position = new Vector3(0, 0, 5);
		Func<string, Vector3, bool, GameObject> ball = (name, position, active) => {
			GameObject b = Make(name, balls, active);
			b.transform.position = position;
			b.AddComponent<Rigidbody>();
			CollisionScript collision = b.AddComponent<CollisionScript>();
			collision._collider1 = triggers[0];
			collision._collider2 = triggers[1];
			collision._collider3 = triggers[2];
			collision._collider4 = triggers[3];
			collision._netAnimation = net;
			collision._soundController = sound;
			b.AddComponent<DrawAndShoot>();
			return b;
		};
		court._ball1 = ball("Ball1", new Vector3(-1, 0.5f, 6), false);
		court._ball2 = ball("Ball2", new Vector3(-0.5f, 0.5f, 6), false);
		// Ball3 starts active. Ball4 is the upgraded game's opening ball and takes Ball3's place
		// in Start. Ball1 and Ball2 stay inactive until lives drop.
		court._ball3 = ball("Ball3", new Vector3(0, 1, 5), true);
		court._ball4 = ball("Ball4", new Vector3(0, 1, 5), false);
		court._extraBall = ball("ExtraBall", new Vector3(0, 1, 5), false);

		UIPanel back = Add<UIPanel>("BackPanel", root);
		Button("Back", back.gameObject);
		court._backPanel = back;
		UIPanel scores = Add<UIPanel>("ScorePanel", root);
		court._scorePanel = scores;
		court._labelScore = Label("Score", scores.gameObject, "0");
		court._labelHighScore = Label("HighScore", scores.gameObject, "0");
		// Lives use slots 1 to 4. Each starts fully shown so that PlayReverse fades it out. Life 4
		// stays disabled until an upgrade enables it.
		UITexture[] lives = new UITexture[5];
		for (int i = 1; i <= 4; i++)
		{
			lives[i] = Add<UITexture>("Life" + i, scores.gameObject);
			Fade(lives[i], 1f);
		}
		lives[4].enabled = false;
		court._live1 = lives[1];
		court._live2 = lives[2];
		court._live3 = lives[3];
		court._live4 = lives[4];

		UIPanel result = Add<UIPanel>("ResultPanel", root);
		Fade(result, 0f);
		court._resultPanel = result;
		court._labelResultScore = Label("ResultScore", result.gameObject, "");
		court._labelResultHighScore = Label("ResultHighScore", result.gameObject, "");
		court._leaderboardButton = Button("Leaderboard", result.gameObject);
		Button("PlayAgain", result.gameObject);
		Button("MainMenu", result.gameObject);
		// Row 0 is the player and uses the _userFacebook fields. Rows 1 to 5 are friends and use
		// _user1 to _user5. All start inactive; UpdateScore turns on the rows it fills.
		GameObject[] rows = new GameObject[6];
		for (int i = 0; i < 6; i++)
		{
			string row = i == 0 ? "Me" : "Friend" + i;
			string field = i == 0 ? "_userFacebook" : "_user" + i + "Facebook";
			rows[i] = Make(row, result.gameObject, false);
			Set(court, field + "Rank", Label(row + "Rank", rows[i], ""));
			Set(court, field + "Score", Label(row + "Score", rows[i], ""));
			Set(court, field + "Image", Add<UITexture>(row + "Picture", rows[i]));
		}
		// The row objects go into the _userFacebook array, with the player at index 0.
		court._userFacebook = rows;
	}

	static void Set(object target, string field, object value)
	{
		// GetField finds only public fields. A name with no such field makes GetField return null,
		// and SetValue then throws.
		target.GetType().GetField(field).SetValue(target, value);
	}
}
