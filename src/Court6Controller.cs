/*
 * Runs one round on a court scene: tracks score and remaining balls, moves the goal post back and
 * forth, and ends the round when the last ball is missed. CollisionScript's BallLandedListener
 * drives play through HandleBallLandedListener, which adds 2 or 3 points per goal depending on
 * _isGoalPostAtBack, a flag that the rim tween callbacks toggle. On game over it posts
 * achievements and the leaderboard score, saves a per-court high score keyed by the scene name's
 * last character, and fades in the result panel. If the player is logged in to Facebook, it also
 * starts the UpdateScore coroutine, which chains server and Graph requests to fill the friend
 * ranking. PlayAgain and GotoMainMenu stop that coroutine before loading a scene.
 */
using UnityEngine;
using System.Collections;
using MiniJSON;
using System.Collections.Generic;

public class Court6Controller : MonoBehaviour {
	public UITexture _live4;
	public UITexture _live3;
	public UITexture _live2;
	public UITexture _live1;
	
	public GameObject _ball1;
	public GameObject _ball2;
	public GameObject _ball3;
	public GameObject _ball4;
	public GameObject _extraBall;
	
	/// <summary>
	/// Balls left: 3 by default, raised to 4 in Start for an upgraded game. Each miss lowers it by
	/// one, and reaching 0 ends the round.
	/// </summary>
	private int _lives = 3;
	
	/// <summary>
	/// Ranking rows: index 0 is the player's own row and indices 1 to 5 are friends, so UpdateScore
	/// needs at least six entries here.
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
	

	public GameObject _goalPost;
	
	public UILabel _labelScore;
	public UILabel _labelHighScore;
	
	
	private int _score = 0;
	private int _highScore = 0;
	
	/// <summary>
	/// Z position the rim tweens back to in MoveRimBackward.
	/// </summary>
	private float rimStartPositionZ = -12f;
	
	/// <summary>
	/// True from a MoveRimForward call until its forward tween actually starts, that is while the
	/// rim waits at the back. A goal in that window scores 3 instead of 2.
	/// </summary>
	private bool _isGoalPostAtBack = false;
	
	/// <summary>
	/// Pose of whichever ball is active at start; each goal spawns the next ball at this pose.
	/// </summary>
	private Vector3 _initialBallPosition;
	private Quaternion _initialBallQuaternion;
	
	
	public UIPanel _backPanel;
	public UIPanel _scorePanel;
	public UIPanel _resultPanel;
	
	public UILabel _labelResultScore;
	public UILabel _labelResultHighScore;
	public UIButton _leaderboardButton;

	public SoundControllerScript _soundController;
	
	public delegate void GameStartedDelegate();
	/// <summary>
	/// Raised once from Start and null-checked there, since it may have no subscribers.
	/// </summary>
	public static event GameStartedDelegate GameStartedEvent;


	/// <summary>
	/// Subscribes to the static landing event. The matching removal in OnDisable stops the event
	/// from calling a controller that a scene reload has destroyed.
	/// </summary>
	private void OnEnable(){
		CollisionScript.BallLandedListener += HandleBallLandedListener;
	}


	private void OnDisable(){
		CollisionScript.BallLandedListener -= HandleBallLandedListener;
	}
	
	
	void Start () {
		AdsController.ShowBannerAd();

		if (GameStartedEvent != null) {
			GameStartedEvent ();
		}

		// The court key is the last character of the scene name, so a scene whose name ends in 6
		// reads and writes high score "6".
		string levelName = Application.loadedLevelName;
		char ch = levelName[levelName.Length-1];
		string courtNumber = ch.ToString();
		
		 _highScore = Utils.GetHighScore(courtNumber);
		_labelScore.text = _score.ToString(); 
		_labelHighScore.text = _highScore.ToString();
		
		// An upgraded game gets a fourth life: the fourth life icon and _ball4 are shown instead
		// of _ball3, and _ball4's pose becomes the respawn pose.
		if(Utils.GetGameIsUpgraded()){
			_lives = 4;
			_live4.enabled = true;
			_ball3.SetActive(false);
			_ball4.SetActive(true);
			_initialBallPosition = _ball4.transform.position;
			_initialBallQuaternion = _ball4.transform.rotation;
		}
		else{
			_initialBallPosition = _ball3.transform.position;
			_initialBallQuaternion = _ball3.transform.rotation;
		}
		// Starts the endless rim loop, where forward and backward moves each start when the other
		// completes.
		MoveRimForward();
	}

	void Update () {
		// Escape also receives the Android back button.
		if (Input.GetKeyDown(KeyCode.Escape)) {
			GotoMainMenu ();
		}
	}


	/// <summary>
	/// isGoal comes from CollisionScript. A goal adds points and spawns a fresh ball, while a miss
	/// costs a life.
	/// </summary>
	void HandleBallLandedListener(bool isGoal){
		if(isGoal){
			
			// Two goals while the rim waits at the back plus one while it moves give 3 + 3 + 2 =
			// 8.
			if(_isGoalPostAtBack){
				_score+=3;
			}
			else{
				_score+=2;
			}
			_labelScore.text = _score.ToString();
			
		
			// For any lives count from 0 to 4, a new copy of _extraBall appears at the starting
			// pose, so a goal does not use up a ball. It is made kinematic so physics does not
			// move it before it is thrown.
			switch (_lives) {
			case 4:{
				GameObject extraBallInstance = (GameObject) Instantiate(_extraBall, _initialBallPosition, _initialBallQuaternion);
				extraBallInstance.SetActive(true);
				extraBallInstance.rigidbody.isKinematic = true;
				break;
			}
			case 3:{
				GameObject extraBallInstance = (GameObject) Instantiate(_extraBall, _initialBallPosition, _initialBallQuaternion);
				extraBallInstance.SetActive(true);
				extraBallInstance.rigidbody.isKinematic = true;
				break;
			}
			case 2:{
				GameObject extraBallInstance = (GameObject) Instantiate(_extraBall, _initialBallPosition, _initialBallQuaternion);
				extraBallInstance.SetActive(true);
				extraBallInstance.rigidbody.isKinematic = true;
				break;
			}
			case 1:{
				GameObject extraBallInstance = (GameObject) Instantiate(_extraBall, _initialBallPosition, _initialBallQuaternion);
				extraBallInstance.SetActive(true);
				extraBallInstance.rigidbody.isKinematic = true;
				break;
			}
			case 0:{
				GameObject extraBallInstance = (GameObject) Instantiate(_extraBall, _initialBallPosition, _initialBallQuaternion);
				extraBallInstance.SetActive(true);
				extraBallInstance.rigidbody.isKinematic = true;
				break;
			}
			default:{
				break;
			}
			}
			
		}
		else{
			// The decrement happens before the switch, so each case matches the lives now left.
			// With 3 lives, a first miss lands on case 2, which fades _live3 and shows _ball2.
			_lives--;
			
			switch (_lives) {
			case 3:{
				Utils.GetTweenAlphaOfTexture(_live4).PlayReverse();
				_ball3.gameObject.SetActive(true);
				break;
			}		
			
			case 2:{
				Utils.GetTweenAlphaOfTexture(_live3).PlayReverse();
				_ball2.gameObject.SetActive(true);
				break;
			}
				
			case 1:{
				Utils.GetTweenAlphaOfTexture(_live2).PlayReverse();
				_ball1.gameObject.SetActive(true);
				break;
			}
				
			// Last life gone, so game-over handling runs here. Further misses drop below 0 into
			// default and do nothing.
			case 0:{
				Utils.GetTweenAlphaOfTexture(_live1).PlayReverse();
				Debug.Log("Gameover");
				AdsController.ShowInterstitialAd();
				AdsController.HideBannerAd();
				
				// Update Score at server
				if (FB.IsLoggedIn){
					// Shows the player's own ranking row and starts the server chain, which keeps
					// running after this handler returns.
					_userFacebook[0].SetActive(true);
					StartCoroutine(UpdateScore(PlayerPrefs.GetString("facebookId"), _score.ToString()));
				
				}
				
				_soundController.PlaySoundGameOver();
				// Posting Scores to Leaderboards
				
				if(_score>=50 && _score < 100){
					// Score tiers: 50 to 99 unlocks achievement 0 only, 100 and up unlocks
					// achievement 1, and 200 and up also unlocks achievement 7. So a score of 250
					// unlocks 1 and 7.
					TempleteUtilityLeaderboardsAndAchievements.SetAchievemet(Constants.Achievements[0], 100);
				}
				if(_score>=100){
					TempleteUtilityLeaderboardsAndAchievements.SetAchievemet(Constants.Achievements[1], 100);
				}
				
				if(_score >= 200){
					TempleteUtilityLeaderboardsAndAchievements.SetAchievemet(Constants.Achievements[7], 100);
				}
				
				// Every game over posts the score, even 0, to leaderboard 5.
				TempleteUtilityLeaderboardsAndAchievements.PostScoreToLeaderboards(_score,Constants.Leaderboards[5]);
				
				
				
				
				_resultPanel.alpha = 0f;
				// The high score is saved and _highScore is updated before the result labels are
				// filled, so a new record shows the same value as both SCORE and HIGHSCORE.
				if(_score>_highScore){
					string levelName = Application.loadedLevelName;
					char ch = levelName[levelName.Length-1];
					string courtNumber = ch.ToString();
					Utils.SetHighScore(_score,courtNumber);
					_labelHighScore.text = _score.ToString();
					_highScore = _score;
					
					_soundController.PlaySoundHighScore();
				}
				
				_backPanel.alpha = 0f;
				_scorePanel.alpha = 0f;
				// The tween is enabled before PlayForward, so the result panel fades in from the
				// zero alpha set above while the back and score panels are hidden.
				Utils.GetTweenAlphaOfPanel(_resultPanel).enabled = true;
				Utils.GetTweenAlphaOfPanel(_resultPanel).PlayForward();
				_labelResultScore.text = "SCORE: "+_score.ToString();
				_labelResultHighScore.text = "HIGHSCORE: "+ _highScore.ToString();
				
				break;
			}
				
			default:{
				break;
			}
			}
		}
	}
	
	void MoveRimForward(){
		_isGoalPostAtBack = true;
		// The rim waits for the delay, then moves to z 32. Onstart clears the back flag as the
		// move begins, and oncomplete calls MoveRimBackward. iTween calls these methods by name on
		// this GameObject, so renaming them breaks the loop.
		iTween.MoveTo(_goalPost, iTween.Hash("time", Constants.DURATION_GOAL_POST_ANIMATION, "delay", Constants.DELAY_GOAL_POST_ANIMATION,"z", 32,"easetype", "linear","onstarttarget", this.gameObject,"onstart", "TurnOffGoalPostBackCheck","oncompletetarget",this.gameObject, "oncomplete", "MoveRimBackward"));
	}
	
	
	void MoveRimBackward(){
		// Returns to rimStartPositionZ after the same delay, then calls MoveRimForward, which sets
		// the back flag again.
		iTween.MoveTo(_goalPost, iTween.Hash("time",Constants.DURATION_GOAL_POST_ANIMATION,"delay",Constants.DELAY_GOAL_POST_ANIMATION,"z", rimStartPositionZ, "easetype", "linear","oncompletetarget",this.gameObject, "oncomplete", "MoveRimForward"));
	}
	
	void TurnOffGoalPostBackCheck(){
		_isGoalPostAtBack = false;
	}
	
	public void PlayAgain(){
		// Stopping coroutines first drops any pending score or image requests before the scene
		// reloads.
		StopAllCoroutines();
		Application.LoadLevel(Application.loadedLevel);
		
	}
	public void GotoMainMenu(){
		// Stop Coroutines
		StopAllCoroutines();
		AdsController.HideBannerAd();
		// Loads scene index 0, after hiding the banner that Start showed.
		Application.LoadLevel(0);
	}
	
	public void OnLeaderboard(){
		Social.ShowLeaderboardUI();
	}
	
	
	/// <summary>
	/// Runs after game over as a strict chain: post the score, then fetch the friend ranking, then
	/// the player's own rank, then the player's own picture. Each WWW is awaited with yield. A
	/// failed score post or ranking fetch logs and skips every later step, while a failed picture
	/// skips only that image.
	/// </summary>
	private IEnumerator UpdateScore(string id, string score){
		
		string updateScoreUrl = "http://203.0.113.10/services/galdelor_game_service/update_user_score.json?key=YOUR_API_KEY&api_id="+id+"&score="+score+"&level=6";
		
		Debug.Log("Final URL to update score: " + updateScoreUrl.Replace("YOUR_API_KEY", "***"));
		
		WWW request = new WWW(updateScoreUrl);
		
		yield return request;

		// An empty error string means the request succeeded.
		if(!string.IsNullOrEmpty(request.error)){
			Debug.Log("User score update failed with error: "+request.error);
		}
		else{
		
			Debug.Log("User score update status: " + request.text);
		 
		 
			// Fetch other friends details
		 
			string fetchDataUrl = "http://203.0.113.10/services/galdelor_game_service/get_friend_by_score_rank.json?key=YOUR_API_KEY&api_id="+id+"&level=6";
		
		
		Debug.Log("Final URL to update score: " + fetchDataUrl.Replace("YOUR_API_KEY", "***"));

		WWW  request2 = new WWW(fetchDataUrl);
		
		yield return request2;
		if(!string.IsNullOrEmpty(request2.error)){
			Debug.Log("User score update failed with error: "+request2.error);
		}
		else{
		
		  // Expected shape: an object whose data.users holds entries user1, user2 and so on, each
		  // with api_id, score and rank. If data or users is missing, the friend rows are skipped
		  // and the own-rank step still runs.
		  Dictionary<string, object> data = Json.Deserialize(request2.text) as Dictionary <string, object>;
		
		   Dictionary<string, object> users = data != null && data.ContainsKey("data") ? data["data"] as Dictionary <string, object> : null;
		
			if(users is Dictionary <string, object> && users.ContainsKey("users")){
				Dictionary<string, object> friends = users["users"] as Dictionary<string, object>;
				 
				
				
				List<string> facebook_ids = new List<string>();
				List<string> friendScore = new List<string>();
				
				// At most five friends are shown. With 3 entries, rows 1 to 3 are activated and
				// keys user1 to user3 are read. The score and api_id values are cast to string, so
				// they must be JSON strings, while rank may be any value.
				for(int i = 0 ; i < Mathf.Min(friends.Count, 5) ; i++ ){
					_userFacebook[i+1].SetActive(true);
					Dictionary <string, object> friend = friends["user"+(i+1).ToString()] as Dictionary<string, object>;
					facebook_ids.Add ((string)friend["api_id"]);
					friendScore.Add((string) friend["score"]);
					switch (i+1) {
					case 1:{
						_user1FacebookRank.text = friend["rank"].ToString();
						_user1FacebookScore.text = (string) friend["score"];
						
						
						// Get the facebook image of the other users with the facebook id
							string apiid = (string)friend["api_id"];
							// With redirect=0, the Graph picture endpoint returns JSON whose
							// data.url is fetched as a second request to get the texture.
							string fbFriendImageUrl = "https://graph.facebook.com/"+apiid+"/picture?type=large&redirect=0";
							WWW fbFriendImageRequest = new WWW(fbFriendImageUrl);
							// Yielding inside the loop loads friends one after another, so row 2's
							// image request waits until row 1's is done.
							yield return fbFriendImageRequest;
							if(!string.IsNullOrEmpty(fbFriendImageRequest.error)){
								Debug.Log("Could not fetch User "+ (i+1) +" Image due to: " + fbFriendImageRequest.error);
							}
							else{
								
								Dictionary<string, object> fbData = Json.Deserialize(fbFriendImageRequest.text) as Dictionary<string,object>;
								
								Dictionary<string, object> fbimageLinkDict = fbData["data"] as Dictionary<string, object>;
								
								string fbimagelink = (string) fbimageLinkDict["url"];
								
								
								
								WWW fbUserImageReq = new WWW(fbimagelink);
								
								yield return fbUserImageReq;
								
								if(!string.IsNullOrEmpty(fbUserImageReq.error)){
									Debug.Log("Could not get user facebook image: "+ fbUserImageReq.error);
								}
								else{
									_user1FacebookImage.mainTexture = fbUserImageReq.texture;
								}
							}
						break;
					}
					case 2:{
						_user2FacebookRank.text = friend["rank"].ToString();
						_user2FacebookScore.text = (string) friend["score"];
						
						// Get the facebook image of the other users with the facebook id
							string apiid = (string)friend["api_id"];
							// Same two-step picture lookup as row 1, filling row 2.
							string fbFriendImageUrl = "https://graph.facebook.com/"+apiid+"/picture?type=large&redirect=0";
							WWW fbFriendImageRequest = new WWW(fbFriendImageUrl);
							yield return fbFriendImageRequest;
							if(!string.IsNullOrEmpty(fbFriendImageRequest.error)){
								Debug.Log("Could not fetch User "+ (i+1) +" Image due to: " + fbFriendImageRequest.error);
							}
							else{
								
								Dictionary<string, object> fbData = Json.Deserialize(fbFriendImageRequest.text) as Dictionary<string,object>;
								
								Dictionary<string, object> fbimageLinkDict = fbData["data"] as Dictionary<string, object>;
								
								string fbimagelink = (string) fbimageLinkDict["url"];
								
								
								
								WWW fbUserImageReq = new WWW(fbimagelink);
								
								yield return fbUserImageReq;
								
								if(!string.IsNullOrEmpty(fbUserImageReq.error)){
									Debug.Log("Could not get user facebook image: "+ fbUserImageReq.error);
								}
								else{
									_user2FacebookImage.mainTexture = fbUserImageReq.texture;
								}
							}

						break;
					}
					case 3:{
						_user3FacebookRank.text = friend["rank"].ToString();
						_user3FacebookScore.text = (string) friend["score"];
						// Get the facebook image of the other users with the facebook id
							string apiid = (string)friend["api_id"];
							string fbFriendImageUrl = "https://graph.facebook.com/"+apiid+"/picture?type=large&redirect=0";
							WWW fbFriendImageRequest = new WWW(fbFriendImageUrl);
							yield return fbFriendImageRequest;
							if(!string.IsNullOrEmpty(fbFriendImageRequest.error)){
								Debug.Log("Could not fetch User "+ (i+1) +" Image due to: " + fbFriendImageRequest.error);
							}
							else{
								
								Dictionary<string, object> fbData = Json.Deserialize(fbFriendImageRequest.text) as Dictionary<string,object>;
								
								Dictionary<string, object> fbimageLinkDict = fbData["data"] as Dictionary<string, object>;
								
								string fbimagelink = (string) fbimageLinkDict["url"];
								
								
								
								WWW fbUserImageReq = new WWW(fbimagelink);
								
								yield return fbUserImageReq;
								
								if(!string.IsNullOrEmpty(fbUserImageReq.error)){
									Debug.Log("Could not get user facebook image: "+ fbUserImageReq.error);
								}
								else{
									_user3FacebookImage.mainTexture = fbUserImageReq.texture;
								}
							}

						break;
					}
					case 4:{
						_user4FacebookRank.text = friend["rank"].ToString();
						_user4FacebookScore.text = (string) friend["score"];
						
						// Get the facebook image of the other users with the facebook id
							string apiid = (string)friend["api_id"];
							string fbFriendImageUrl = "https://graph.facebook.com/"+apiid+"/picture?type=large&redirect=0";
							WWW fbFriendImageRequest = new WWW(fbFriendImageUrl);
							yield return fbFriendImageRequest;
							if(!string.IsNullOrEmpty(fbFriendImageRequest.error)){
								Debug.Log("Could not fetch User "+ (i+1) +" Image due to: " + fbFriendImageRequest.error);
							}
							else{
								
								Dictionary<string, object> fbData = Json.Deserialize(fbFriendImageRequest.text) as Dictionary<string,object>;
								
								Dictionary<string, object> fbimageLinkDict = fbData["data"] as Dictionary<string, object>;
								
								string fbimagelink = (string) fbimageLinkDict["url"];
								
								
								
								WWW fbUserImageReq = new WWW(fbimagelink);
								
								yield return fbUserImageReq;
								
								if(!string.IsNullOrEmpty(fbUserImageReq.error)){
									Debug.Log("Could not get user facebook image: "+ fbUserImageReq.error);
								}
								else{
									_user4FacebookImage.mainTexture = fbUserImageReq.texture;
								}
							}

						break;
					}
						
					case 5:{
						_user5FacebookRank.text = friend["rank"].ToString();
						_user5FacebookScore.text = (string) friend["score"];
						
						// Get the facebook image of the other users with the facebook id
							string apiid = (string)friend["api_id"];
							string fbFriendImageUrl = "https://graph.facebook.com/"+apiid+"/picture?type=large&redirect=0";
							WWW fbFriendImageRequest = new WWW(fbFriendImageUrl);
							yield return fbFriendImageRequest;
							if(!string.IsNullOrEmpty(fbFriendImageRequest.error)){
								Debug.Log("Could not fetch User "+ (i+1) +" Image due to: " + fbFriendImageRequest.error);
							}
							else{
								
								Dictionary<string, object> fbData = Json.Deserialize(fbFriendImageRequest.text) as Dictionary<string,object>;
								
								Dictionary<string, object> fbimageLinkDict = fbData["data"] as Dictionary<string, object>;
								
								string fbimagelink = (string) fbimageLinkDict["url"];
								
								
								
								WWW fbUserImageReq = new WWW(fbimagelink);
								
								yield return fbUserImageReq;
								
								if(!string.IsNullOrEmpty(fbUserImageReq.error)){
									Debug.Log("Could not get user facebook image: "+ fbUserImageReq.error);
								}
								else{
									// Only a successful image download replaces the row's texture,
									// so a failure leaves whatever the texture held before.
									_user5FacebookImage.mainTexture = fbUserImageReq.texture;
								}
							}


						break;
					}
					default:{
						break;
					}
					}
				}
				
			}
			

		 
		 
		 
		  
		 // Fetch User score, Rank and Image
		 string userDataUrl = "http://203.0.113.10/services/galdelor_game_service/get_my_score.json?key=YOUR_API_KEY&api_id="+id+"&level=6";
		
		WWW userDataRequest = new WWW(userDataUrl);
		
		yield return userDataRequest;
		if(!string.IsNullOrEmpty(userDataRequest.error)){
			Debug.Log("Could not fetch user data due to: " + userDataRequest.error);
		}
		else{
				// Own rank falls back to an empty label when data is absent. The score label uses
				// the local score rather than the server's value.
				Dictionary<string, object> userRawData = Json.Deserialize(userDataRequest.text) as Dictionary<string,object>;
				Dictionary<string, object> userData = userRawData != null && userRawData.ContainsKey("data") ? userRawData["data"] as Dictionary<string,object> : null;
				string fbuserrank = userData != null ? userData["rank"].ToString() : "";
				_userFacebookRank.text = fbuserrank;
				_userFacebookScore.text = _score.ToString();
		}
		
		 
		 // Request facebook picture
		 string fbImageUrl = "https://graph.facebook.com/" + id + "/picture?type=large&redirect=0";
		
		// Same two-step Graph lookup as for friends, here for the player's own id.
		WWW fbImageUrlrequest = new WWW(fbImageUrl);
		
		yield return fbImageUrlrequest;
		
		if(!string.IsNullOrEmpty(fbImageUrlrequest.error)){
			Debug.Log("User facebook image failed with error: "+fbImageUrlrequest.error);
		}
		else{
			
			// Read the imagee url and start a www request
			
			Dictionary<string, object> fbData = Json.Deserialize(fbImageUrlrequest.text) as Dictionary<string,object>;
			
			Dictionary<string, object> fbimageLinkDict = fbData["data"] as Dictionary<string, object>;
			
			string fbimagelink = (string) fbimageLinkDict["url"];
			
			
			
			WWW fbUserImageReq = new WWW(fbimagelink);
			
			yield return fbUserImageReq;
			
			if(!string.IsNullOrEmpty(fbUserImageReq.error)){
				Debug.Log("Could not get user facebook image: "+ fbUserImageReq.error);
			}
			else{
				_userFacebookImage.mainTexture = fbUserImageReq.texture;
			}
		}
		
		
		 
		}
		 
		 
		}
	}
	

	/// <summary>
	/// Sets the time scale back to 1 on both pause and resume, so the game runs at normal speed
	/// when the app returns.
	/// </summary>
	void OnApplicationPause(bool pauseStatus){
		Time.timeScale = 1;
	}
}
