/*
 * Runs one round of a ball-shooting game on a court scene. Start loads that court's stored high
 * score, sets up three or four lives depending on the upgrade flag, and starts the goal post
 * sliding forward and back in an endless iTween loop. Each landing reported by CollisionScript
 * goes to HandleBallLandedListener: a goal adds two or three points and spawns a fresh ball, and a
 * miss spends a life and reveals a spare ball. At zero lives it reports achievements and the
 * leaderboard score, saves any new record and shows the result panel. When logged in to Facebook,
 * it also starts UpdateScore to fill the ranking rows, which PlayAgain and GotoMainMenu stop
 * before leaving the scene.
 */
using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic;
using MiniJSON;

public class Court1Controller : MonoBehaviour
{
	/// <summary>
	/// Raised from Start each time a court scene begins; the event is static, so subscribers hear
	/// every court instance without a reference to it.
	/// </summary>
	public delegate void GameStartedDelegate();
	public static event GameStartedDelegate GameStartedEvent;
	
	/// <summary>
	/// Life icons. Each miss fades the highest one still shown, so _live4 fades first and _live1
	/// marks the last life.
	/// </summary>
	public UITexture _live4;
	public UITexture _live3;
	public UITexture _live2;
	public UITexture _live1;
	
	/// <summary>
	/// Spare balls waiting on the court. Start hides _ball3 and shows _ball4 in upgraded games, and
	/// each miss activates the next lower one. _extraBall is the template cloned after every goal.
	/// </summary>
	public GameObject _ball1;
	public GameObject _ball2;
	public GameObject _ball3;
	public GameObject _ball4;
	public GameObject _extraBall;
	
	/// <summary>
	/// Element 0 is the player's own ranking row and elements 1 to 5 are friend rows, matching the
	/// _user1 to _user5 widgets below.
	/// </summary>
	public GameObject[] _userFacebook;
	public UILabel _userFacebookScore;
	public UILabel _userFacebookRank;
	public UITexture _userFacebookImage;
	
	public UILabel _user1FacebookScore;
	public UILabel _user1FacebookRank;
	public UITexture _user1FacebookImage;
	
	public UILabel _user2FacebookScore;
	public UILabel _user2FacebookRank;
	public UITexture _user2FacebookImage;
	
	public UILabel _user3FacebookScore;
	public UILabel _user3FacebookRank;
	public UITexture _user3FacebookImage;
	
	public UILabel _user4FacebookScore;
	public UILabel _user4FacebookRank;
	public UITexture _user4FacebookImage;
	
	public UILabel _user5FacebookScore;
	public UILabel _user5FacebookRank;
	public UITexture _user5FacebookImage;
	
	public UILabel _labelScore;
	public UILabel _labelHighScore;
	
	public GameObject _goalPost;
	
	public SoundControllerScript _soundController;
	
	/// <summary>
	/// Raised to 4 in Start for upgraded games; each miss decrements it and the game ends when it
	/// reaches 0.
	/// </summary>
	int _lives = 3;
	/// <summary>
	/// Taken in Start from _ball3, or from _ball4 in upgraded games, and used as the spawn pose for
	/// every ball cloned after a goal.
	/// </summary>
	Vector3 _initialBallPosition;
	Quaternion _initialBallQuaternion;
	int _score;
	int _highScore;
	/// <summary>
	/// Z position the goal post returns to in MoveRimBackward; the forward move always heads to z
	/// 32.
	/// </summary>
	float rimStartPositionZ = -12.0f;
	/// <summary>
	/// True from the moment MoveRimForward is called until its forward tween starts, so a goal in
	/// that window scores 3 instead of 2.
	/// </summary>
	bool _isGoalPostAtBack;
	
	public UIPanel _backPanel;
	public UIPanel _scorePanel;
	public UIPanel _resultPanel;
	public UILabel _labelResultScore;
	public UILabel _labelResultHighScore;
	public UIButton _leaderboardButton;
	
	void OnEnable()
	{
		// Removing the handler again in OnDisable keeps the static event from holding a controller
		// from an unloaded or reloaded scene.
		CollisionScript.BallLandedListener += HandleBallLandedListener;
	}
	
	void OnDisable()
	{
		CollisionScript.BallLandedListener -= HandleBallLandedListener;
	}
	
	// Use this for initialization
	void Start ()
	{
		AdsController.ShowBannerAd();
		
		// Invoking an event that has no subscribers throws, hence the null check.
		if(GameStartedEvent != null)
		{
			GameStartedEvent();
		}
		
		// The court number is the last character of the scene name, so a scene named Court1 gives
		// "1". It keys the stored high score, which gives each court its own record. Only one
		// character is read, so this separates courts 0 to 9 at most.
		string levelname = Application.loadedLevelName;
		char lastchar = levelname[levelname.Length-1];
		string courtnumber = lastchar.ToString();
		
		_highScore = Utils.GetHighScore(courtnumber);
		_labelScore.text = _score.ToString();
		_labelHighScore.text = _highScore.ToString();
		
		if(Utils.GetGameIsUpgraded())
		{
			_lives = 4;
			_live4.enabled = true;
			_ball3.SetActive(false);
			_ball4.SetActive(true);
			_initialBallPosition = _ball4.transform.position;
			_initialBallQuaternion = _ball4.transform.rotation;
		}
		else
		{
			_initialBallPosition = _ball3.transform.position;
			_initialBallQuaternion = _ball3.transform.rotation;
		}
		
		// Starts the rim loop; MoveRimForward and MoveRimBackward each schedule the other from
		// their tween's completion callback.
		MoveRimForward();
	}
	
	// Update is called once per frame
	void Update ()
	{
		// Unity also reports the Android back button as Escape, so both the keyboard and the phone
		// button leave to the main menu.
		if(Input.GetKeyDown(KeyCode.Escape))
		{
			GotoMainMenu();
		}
	}
	
	void HandleBallLandedListener (bool isGoal)
	{
		if(isGoal) 
		{
			// Example: a goal while the rim waits at its start position before moving forward
			// gives 3, and any goal during either move gives 2.
			if(_isGoalPostAtBack)
			{
				_score += 3;
			}
			else
			{
				_score += 2;
			}
			
			_labelScore.text = _score.ToString();
			
			// Every case does the same thing: clone _extraBall into the starting pose, kinematic
			// so physics does not move it, whatever the number of lives left.
			switch(_lives)
			{
			case 4:
				GameObject ball4 = (GameObject) Instantiate(_extraBall, _initialBallPosition, _initialBallQuaternion);
				ball4.SetActive(true);
				ball4.rigidbody.isKinematic = true;
				break;
				
			case 3:
				GameObject ball3 = (GameObject) Instantiate(_extraBall, _initialBallPosition, _initialBallQuaternion);
				ball3.SetActive(true);
				ball3.rigidbody.isKinematic = true;
				break;
				
			case 2:
				GameObject ball2 = (GameObject) Instantiate(_extraBall, _initialBallPosition, _initialBallQuaternion);
				ball2.SetActive(true);
				ball2.rigidbody.isKinematic = true;
				break;
				
			case 1:
				GameObject ball1 = (GameObject) Instantiate(_extraBall, _initialBallPosition, _initialBallQuaternion);
				ball1.SetActive(true);
				ball1.rigidbody.isKinematic = true;
				break;
				
			case 0:
				GameObject ball0 = (GameObject) Instantiate(_extraBall, _initialBallPosition, _initialBallQuaternion);
				ball0.SetActive(true);
				ball0.rigidbody.isKinematic = true;
				break;
			}
		}
		else 
		{
			// The miss is counted first, so the case matched is the number of lives left after it.
			// With three lives, the first miss lands in case 2, the second in case 1 and the third
			// in case 0. Values below 0 match no case.
			_lives --;
			switch(_lives)
			{
			// Reached only in upgraded games: the fourth icon fades and the _ball3 that Start hid
			// comes back.
			case 3:
				Utils.GetTweenAlphaOfTexture(_live4).PlayReverse();
				_ball3.gameObject.SetActive(true);
				break;
				
			case 2:
				Utils.GetTweenAlphaOfTexture(_live3).PlayReverse();
				_ball2.gameObject.SetActive(true);
				break;
				
			case 1:
				Utils.GetTweenAlphaOfTexture(_live2).PlayReverse();
				_ball1.gameObject.SetActive(true);
				break;
				
			case 0:
				Utils.GetTweenAlphaOfTexture(_live1).PlayReverse();

				Debug.Log("Gameover");
				AdsController.ShowInterstitialAd();
				AdsController.HideBannerAd();
				
				// The player's own row is shown at once. UpdateScore fills its rank, score and
				// picture, and the friend rows, as its requests return.
				if (FB.IsLoggedIn)
				{
					_userFacebook[0].SetActive(true);
					StartCoroutine( UpdateScore(PlayerPrefs.GetString("facebookId"), _score.ToString()) );
				}

				_soundController.PlaySoundGameOver();
				
				//Report Achievement
				if(_score >=50 && _score <100)
				{
					TempleteUtilityLeaderboardsAndAchievements.SetAchievemet(Constants.Achievements[0],100.0f);
				}
				// The ranges overlap. A score of 130 reports the second and third achievements but
				// not the first, which only scores from 50 to 99 reach.
				if(_score >=100)
				{
					TempleteUtilityLeaderboardsAndAchievements.SetAchievemet(Constants.Achievements[1],100.0f);
				}
				if(_score >=125)
				{
					TempleteUtilityLeaderboardsAndAchievements.SetAchievemet(Constants.Achievements[2],100.0f);
				}
				
				//Report Score to Leaderboard
				TempleteUtilityLeaderboardsAndAchievements.PostScoreToLeaderboards(_score, Constants.Leaderboards[0]);
				
				// The result panel stays invisible until its alpha tween plays forward below,
				// after the back and score panels are hidden.
				_resultPanel.alpha = 0;
				// A new record is saved under the same court number Start read from, and
				// _highScore is updated so the result label shows it.
				if(_score > _highScore)
				{				
					string levelname = Application.loadedLevelName;
					char lastchar = levelname[levelname.Length-1];
					string courtnumber = lastchar.ToString();
					
					Utils.SetHighScore(_score,courtnumber);
					_labelHighScore.text = _score.ToString();
					_highScore = _score;
					
					_soundController.PlaySoundHighScore();
				}
				
				_backPanel.alpha = 0;
				_scorePanel.alpha = 0;
				Utils.GetTweenAlphaOfPanel(_resultPanel).enabled = true;
				Utils.GetTweenAlphaOfPanel(_resultPanel).PlayForward();
				
				_labelResultScore.text = "SCORE: " + _score.ToString();
				_labelResultHighScore.text = "HIGHSCORE: " + _highScore.ToString();
				
				break;
			}
		}
	}
	
	/// <summary>
	/// Raises the three-point flag, then tweens the goal post to z 32 after the configured delay.
	/// The onstart callback clears the flag as the move begins, and the oncomplete callback starts
	/// MoveRimBackward.
	/// </summary>
	void MoveRimForward()
	{
		_isGoalPostAtBack = true;
		iTween.MoveTo(_goalPost, iTween.Hash("time", Constants.DURATION_GOAL_POST_ANIMATION, "delay", Constants.DELAY_GOAL_POST_ANIMATION, "z", 32, "easetype", "linear", "onstarttarget", gameObject, "onstart", "TurnOffGoalPostBackCheck", "oncompletetarget", gameObject, "oncomplete", "MoveRimBackward"));
	}
	
	void MoveRimBackward()
	{
		// Has no onstart callback, so the flag stays cleared for the whole return trip; on
		// completion it restarts MoveRimForward.
		iTween.MoveTo(_goalPost, iTween.Hash("time", Constants.DURATION_GOAL_POST_ANIMATION, "delay", Constants.DELAY_GOAL_POST_ANIMATION, "z", rimStartPositionZ, "easetype", "linear", "oncompletetarget", gameObject, "oncomplete", "MoveRimForward"));
	}
	
	void TurnOffGoalPostBackCheck()
	{
		_isGoalPostAtBack = false;
	}
	
	/// <summary>
	/// Ends any running UpdateScore first, then reloads the current scene with fresh lives and
	/// score.
	/// </summary>
	public void PlayAgain()
	{		
		StopAllCoroutines();
		Application.LoadLevel(Application.loadedLevel);
	}
	
	public void GotoMainMenu()
	{
		StopAllCoroutines();
		AdsController.HideBannerAd();
		Application.LoadLevel(0);
	}
	
	public void OnLeaderboard()
	{
		Social.ShowLeaderboardUI();
	}

	/// <summary>
	/// Chains web requests, each awaited before the next: post the score, fetch the friend ranking,
	/// fetch each friend's picture link and picture, then the player's own rank and picture. A
	/// failed request is logged and skips only its own step, except that a failed post or ranking
	/// fetch ends the coroutine.
	/// </summary>
	IEnumerator UpdateScore(string id,string score)
	{
		// The player id and score travel as query parameters of a GET request; the level parameter
		// is always 1 here.
		string updateScoreUrl = "http://203.0.113.10/services/score_service/update_user_score.json?key=API_KEY&api_id="+id+"&score="+score+"&level=1";
		Debug.Log("Final URL to update score: "+updateScoreUrl);
		
		WWW request = new WWW(updateScoreUrl);
		yield return request;
		
		if (!string.IsNullOrEmpty (request.error)) {
			Debug.Log("User score update failed with error: " + request.error);
		}
		else {
			Debug.Log("User score update status: " + request.text);
		
			string fetchDataUrl = "http://203.0.113.10/services/score_service/get_friend_by_score_rank.json?key=API_KEY&api_id="+id+"&level=1";
			Debug.Log("Final URL to fetch data: "+fetchDataUrl);
			
			WWW request2 = new WWW(fetchDataUrl);
			yield return request2;
			
			if (!string.IsNullOrEmpty (request2.error)) {
				Debug.Log("User score update failed with error: " + request2.error);
			}
			else {

				//Parse JSON
				Dictionary<string, object> data = MiniJSON.Json.Deserialize(request2.text) as Dictionary<string, object>;	
				// Each lookup is guarded, so a missing or non-object "data" leaves users null and
				// goes straight to the player's own data.
				Dictionary<string, object> users = data != null && data.ContainsKey("data") ? data["data"] as Dictionary<string, object> : null;

				if(users is Dictionary<string, object> && users.ContainsKey("users")) {

					Dictionary<string, object> friends = users["users"] as Dictionary<string, object>;

					List<string> facebook_ids = new List<string>();
					List<string> friendScore = new List<string>();
					// At most five friends are shown: eight returned friends fill rows 1 to 5, and
					// three fill rows 1 to 3. Entries are looked up by the keys user1, user2 and
					// so on, not by dictionary order.
					for (int m = 0;m<Mathf.Min(friends.Count,5);m++) {
						
						_userFacebook[m+1].SetActive(true);
						
						Dictionary<string, object> friend = friends["user"+(m+1)] as Dictionary<string, object>;
						facebook_ids.Add((string)friend["api_id"]);
						friendScore.Add((string)friend["score"]);
						
						switch(m+1)
						{
						case 1:
							// rank goes through ToString so any JSON value type prints, while
							// score and api_id are cast directly as strings.
							_user1FacebookRank.text = friend["rank"].ToString();
							_user1FacebookScore.text = (string)friend["score"];
							//fetch image code
							string apiid = (string)friend["api_id"];
							// With redirect=0 the Graph picture endpoint answers with JSON whose
							// data.url holds the image address. That is why two requests are
							// needed: this one for the link and the next for the image itself.
							string fbFriendImageUrl = "https://graph.facebook.com/" + apiid + "/picture?type=large&redirect=0";
							WWW fbFriendImageRequest = new WWW(fbFriendImageUrl);
							yield return fbFriendImageRequest;
							
							if (!string.IsNullOrEmpty (fbFriendImageRequest.error)) {
								Debug.Log("Could not fetch User "+(m+1)+" Image due to: " + fbFriendImageRequest.error);
							}
							else {
								
								Dictionary<string, object> fbData1 = MiniJSON.Json.Deserialize(fbFriendImageRequest.text) as Dictionary<string, object>;	
								Dictionary<string, object> fbimageLinkDict1 = fbData1["data"] as Dictionary<string, object>;
								string fbimagelink1 = (string)fbimageLinkDict1["url"];
								
								// The download is awaited inside the loop, so friend rows fill in
								// one at a time in rank order.
								WWW fbUserImageReq1 = new WWW(fbimagelink1);
								yield return fbUserImageReq1;
								if (!string.IsNullOrEmpty (fbUserImageReq1.error)) {
									Debug.Log("Could not get user facebook image: " + fbUserImageReq1.error);
								}
								else{
									_user1FacebookImage.mainTexture = fbUserImageReq1.texture;
								}
							}
							break;
							
						// Cases 2 to 5 repeat case 1 step for step, each writing to its own row's
						// rank, score and image widgets.
						case 2:
							_user2FacebookRank.text = friend["rank"].ToString();
							_user2FacebookScore.text = (string)friend["score"];
							//fetch image code
							string apiid2 = (string)friend["api_id"];
							string fbFriendImageUrl2 = "https://graph.facebook.com/" + apiid2 + "/picture?type=large&redirect=0";
							WWW fbFriendImageRequest2 = new WWW(fbFriendImageUrl2);
							yield return fbFriendImageRequest2;
							
							if (!string.IsNullOrEmpty (fbFriendImageRequest2.error)) {
								Debug.Log("Could not fetch User "+(m+1)+" Image due to: " + fbFriendImageRequest2.error);
							}
							else {
								
								Dictionary<string, object> fbData2 = MiniJSON.Json.Deserialize(fbFriendImageRequest2.text) as Dictionary<string, object>;	
								Dictionary<string, object> fbimageLinkDict2 = fbData2["data"] as Dictionary<string, object>;
								string fbimagelink2 = (string)fbimageLinkDict2["url"];
								WWW fbUserImageReq2 = new WWW(fbimagelink2);
								yield return fbUserImageReq2;
								if (!string.IsNullOrEmpty (fbUserImageReq2.error)) {
									Debug.Log("Could not get user facebook image: " + fbUserImageReq2.error);
								}
								else{
									_user2FacebookImage.mainTexture = fbUserImageReq2.texture;
								}
							}
							break;

						case 3:
							_user3FacebookRank.text = friend["rank"].ToString();
							_user3FacebookScore.text = (string)friend["score"];
							//fetch image code
							string apiid3 = (string)friend["api_id"];
							string fbFriendImageUrl3 = "https://graph.facebook.com/" + apiid3 + "/picture?type=large&redirect=0";
							WWW fbFriendImageRequest3 = new WWW(fbFriendImageUrl3);
							yield return fbFriendImageRequest3;
							
							if (!string.IsNullOrEmpty (fbFriendImageRequest3.error)) {
								Debug.Log("Could not fetch User "+(m+1)+" Image due to: " + fbFriendImageRequest3.error);
							}
							else {
								
								Dictionary<string, object> fbData3 = MiniJSON.Json.Deserialize(fbFriendImageRequest3.text) as Dictionary<string, object>;	
								Dictionary<string, object> fbimageLinkDict3 = fbData3["data"] as Dictionary<string, object>;
								string fbimagelink3 = (string)fbimageLinkDict3["url"];
								
								WWW fbUserImageReq3 = new WWW(fbimagelink3);
								yield return fbUserImageReq3;
								if (!string.IsNullOrEmpty (fbUserImageReq3.error)) {
									Debug.Log("Could not get user facebook image: " + fbUserImageReq3.error);
								}
								else{
									_user3FacebookImage.mainTexture = fbUserImageReq3.texture;
								}
							}
							break;

						case 4:
							_user4FacebookRank.text = friend["rank"].ToString();
							_user4FacebookScore.text = (string)friend["score"];
							//fetch image code
							string apiid4 = (string)friend["api_id"];
							string fbFriendImageUrl4 = "https://graph.facebook.com/" + apiid4 + "/picture?type=large&redirect=0";
							WWW fbFriendImageRequest4 = new WWW(fbFriendImageUrl4);
							yield return fbFriendImageRequest4;
							
							if (!string.IsNullOrEmpty (fbFriendImageRequest4.error)) {
								Debug.Log("Could not fetch User "+(m+1)+" Image due to: " + fbFriendImageRequest4.error);
							}
							else {
								
								Dictionary<string, object> fbData4 = MiniJSON.Json.Deserialize(fbFriendImageRequest4.text) as Dictionary<string, object>;	
								Dictionary<string, object> fbimageLinkDict4 = fbData4["data"] as Dictionary<string, object>;
								string fbimagelink4 = (string)fbimageLinkDict4["url"];
								
								WWW fbUserImageReq4 = new WWW(fbimagelink4);
								yield return fbUserImageReq4;
								if (!string.IsNullOrEmpty (fbUserImageReq4.error)) {
									Debug.Log("Could not get user facebook image: " + fbUserImageReq4.error);
								}
								else{
									_user4FacebookImage.mainTexture = fbUserImageReq4.texture;
								}
							}
							break;

						case 5:
							_user5FacebookRank.text = friend["rank"].ToString();
							_user5FacebookScore.text = (string)friend["score"];
							//fetch image code
							string apiid5 = (string)friend["api_id"];
							string fbFriendImageUrl5 = "https://graph.facebook.com/" + apiid5 + "/picture?type=large&redirect=0";
							WWW fbFriendImageRequest5 = new WWW(fbFriendImageUrl5);
							yield return fbFriendImageRequest5;
							
							if (!string.IsNullOrEmpty (fbFriendImageRequest5.error)) {
								Debug.Log("Could not fetch User "+(m+1)+" Image due to: " + fbFriendImageRequest5.error);
							}
							else {
								
								Dictionary<string, object> fbData5 = MiniJSON.Json.Deserialize(fbFriendImageRequest5.text) as Dictionary<string, object>;	
								Dictionary<string, object> fbimageLinkDict5 = fbData5["data"] as Dictionary<string, object>;
								string fbimagelink5 = (string)fbimageLinkDict5["url"];
								
								WWW fbUserImageReq5 = new WWW(fbimagelink5);
								yield return fbUserImageReq5;
								if (!string.IsNullOrEmpty (fbUserImageReq5.error)) {
									Debug.Log("Could not get user facebook image: " + fbUserImageReq5.error);
								}
								else{
									_user5FacebookImage.mainTexture = fbUserImageReq5.texture;
								}
							}
							break;
						}
					}
				}
					
				//fetch user data code
				string userDataUrl = "http://203.0.113.10/services/score_service/get_my_score.json?key=API_KEY&api_id="+id+"&level=1";
				// Runs whether or not the friend list parsed, as long as the ranking request
				// itself succeeded.
				WWW userDataRequest = new WWW(userDataUrl);
				yield return userDataRequest;
				
				if (!string.IsNullOrEmpty (userDataRequest.error)) {
					Debug.Log("Could not fetch user data due to: " + userDataRequest.error);
				}
				else {

					//Parse user data JSON
					Dictionary<string, object> userRawData = MiniJSON.Json.Deserialize(userDataRequest.text) as Dictionary<string, object>;	
					Dictionary<string, object> userData = userRawData != null && userRawData.ContainsKey("data") ? userRawData["data"] as Dictionary<string, object> : null;

					// A missing data object leaves the rank label blank. The score label shows the
					// local round score, not a server value.
					string fbuserrank =userData != null ? userData["rank"].ToString() : "";
					_userFacebookRank.text=fbuserrank;
					_userFacebookScore.text=_score.ToString();
				}
				
				//fetch image code
				string fbImageUrl = "https://graph.facebook.com/" + id + "/picture?type=large&redirect=0";
				// Uses the same link-then-image fetch as the friend rows, with the player's own
				// id.
				WWW fbImageUrlrequest = new WWW(fbImageUrl);
				yield return fbImageUrlrequest;
				
				if (!string.IsNullOrEmpty (fbImageUrlrequest.error)) {
					Debug.Log("User facebook image failed with error: " + fbImageUrlrequest.error);
				}
				else {

					Dictionary<string, object> fbData = MiniJSON.Json.Deserialize(fbImageUrlrequest.text) as Dictionary<string, object>;	
					Dictionary<string, object> fbimageLinkDict = fbData["data"] as Dictionary<string, object>;
					string fbimagelink = (string)fbimageLinkDict["url"];
					
					WWW fbUserImageReq = new WWW(fbimagelink);
					yield return fbUserImageReq;
					if (!string.IsNullOrEmpty (fbUserImageReq.error)) {
						Debug.Log("Could not get user facebook image: " + fbUserImageReq.error);
					}
					else{
						_userFacebookImage.mainTexture = fbUserImageReq.texture;
					}
					
				}
			}
		}
	}
	
	/// <summary>
	/// Sets the time scale to 1 on both pause and resume, so the game comes back from the
	/// background at normal speed.
	/// </summary>
	void OnApplicationPause(bool pauseStatus) 
	{
		Time.timeScale = 1.0f;
	}
}
