/*
 * Drives the main menu: navigation, court selection, Facebook login, restore and upgrade buttons,
 * and the menu's ad callbacks. Courts 2 to 6 open only once unlocked. A locked court instead plays
 * a Unity Ads video tagged with a reward key, and UnityAdsVideoCompleted unlocks that court and
 * swaps its sprites. Facebook login runs as a chain of callbacks, SetInit or FBLoginCallback, then
 * OnLoggedIn, GetUserInfo and GetFriendList, and ends in RegisterUser, which sends the user and
 * friend ids to the game service. Purchases start only after GetHtmlFromUri returns a page that
 * contains a marker string.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using MiniJSON;
using System;
using Facebook;

public class ButtonListenersScript : MonoBehaviour {
	/// <summary>
	/// There are only courts 2 to 6, because court 1 is always playable and loads without an unlock
	/// check.
	/// </summary>
	public UIButton _court2;
	public UIButton _court3;
	public UIButton _court4;
	public UIButton _court5;
	public UIButton _court6;
	public UIButton _facebookConnect;
	public UIButton _facebookLogout;
	public UIButton _restorePurchase;
	public UILabel _highscoreCourt1;
	public UILabel _highscoreCourt2;
	public UILabel _highscoreCourt3;
	public UILabel _highscoreCourt4;
	public UILabel _highscoreCourt5;
	public UILabel _highscoreCourt6;
	public UITexture _fbCaution;

	public UICamera GUICamera;
    /// <summary>
    /// These are filled by GetUserInfo and read later by GetFriendList, so they hold values only
    /// after the "/me" request has succeeded.
    /// </summary>
    private string id;
    private string name;
    private string email;

	public NavigationControllerScript _navigationControllerScript;

	/// <summary>
	/// Initialising the reference for Facebook and Unity Ads and callback for Unity Ads
	/// </summary>
	void Awake () 
	{
		Debug.Log("Facebook:  Init Called");
		// The connect button stays hidden until FB.Init calls SetInit, which then shows either the
		// connect button or the logout button.
		_facebookConnect.gameObject.SetActive (false);

		FB.Init(SetInit, OnHideUnity);

		// The same delegates are registered again in OnApplicationPause.
		UnityAds.setCampaignsAvailableDelegate(UnityAdsCampaignsAvailable);
		UnityAds.setCampaignsFetchFailedDelegate(UnityAdsCampaignsFetchFailed);
		UnityAds.setShowDelegate(UnityAdsShow);
		UnityAds.setHideDelegate(UnityAdsHide);
		UnityAds.setVideoStartedDelegate(UnityAdsVideoStarted);
		UnityAds.setVideoCompletedDelegate(UnityAdsVideoCompleted);
	}

	#region UnityAds Delegates

	public void UnityAdsCampaignsAvailable() {
		Debug.Log("IMPACT: CAMPAIGNS READY!");
	}

	public void UnityAdsCampaignsFetchFailed() {
		Debug.Log("IMPACT: CAMPAIGNS FETCH FAILED!");
	}

	public void UnityAdsShow() {
		Debug.Log("IMPACT: OPEN!");
	}

	public void UnityAdsHide() {
		Debug.Log("IMPACT: CLOSE!");
	}

	public void UnityAdsVideoStarted() {
		Debug.Log("IMPACT: VIDEO STARTED!");
	}

	/// <summary>
	/// A skipped video unlocks nothing. For a full view, the reward key picks the court, so
	/// "court4" unlocks court 4 and sets its three sprite fields to "Court4". Keys other than
	/// court2 to court6 do nothing.
	/// </summary>
	public void UnityAdsVideoCompleted(string rewardItemKey, bool skipped) {
		UISprite _court2Image = _court2.GetComponentInChildren<UISprite> ();
		UISprite _court3Image = _court3.GetComponentInChildren<UISprite> ();
		UISprite _court4Image = _court4.GetComponentInChildren<UISprite> ();
		UISprite _court5Image = _court5.GetComponentInChildren<UISprite> ();
		UISprite _court6Image = _court6.GetComponentInChildren<UISprite> ();

		Debug.Log("IMPACT: VIDEO COMPLETE : " + rewardItemKey + " - " + skipped);
		if (skipped) {
			return;
		}
        switch (rewardItemKey)
        {
            case "court2":
				Utils.UnlockCourt(2);
				_court2Image.spriteName = "Court2";
				_court2.normalSprite = "Court2";
				_court2.pressedSprite = "Court2";
                break;
            case "court3":
				Utils.UnlockCourt(3);
				_court3Image.spriteName = "Court3";
				_court3.normalSprite = "Court3";
				_court3.pressedSprite = "Court3";
                break;
            case "court4":
				Utils.UnlockCourt(4);
				_court4Image.spriteName = "Court4";
				_court4.normalSprite = "Court4";
				_court4.pressedSprite = "Court4";
                break;
            case "court5":
				Utils.UnlockCourt(5);
				_court5Image.spriteName = "Court5";
				_court5.normalSprite = "Court5";
				_court5.pressedSprite = "Court5";
                break;
            case "court6":
				Utils.UnlockCourt(6);
				_court6Image.spriteName = "Court6";
				_court6.normalSprite = "Court6";
				_court6.pressedSprite = "Court6";
                break;
            default:
                break;
        }
	}
	#endregion

	#region UI handlers

	public void OnPlay() {
		_navigationControllerScript.ShowStageSelection ();
	}

	public void OnBackStageSelection() {
		_navigationControllerScript.HideStageSelection ();
	}

	public void OnInGameBack() {
		Application.LoadLevel(0);
	}

	public void OnCourt1() {
		Application.LoadLevel(1);
	}

	/// <summary>
	/// When the court is unlocked, scene 2 loads. Otherwise the video plays only if both UnityAds
	/// checks pass, and a refused video gives the player no feedback. OnCourt3 to OnCourt6 follow
	/// the same pattern with their own numbers.
	/// </summary>
	public void OnCourt2() {
        if (Utils.IsCourtUnlocked(2))
        {
            Application.LoadLevel(2);
        } else {
			if (UnityAds.canShow() && UnityAds.canShowAds()) {
				// The second argument is the reward key that UnityAdsVideoCompleted gets back when
				// the video ends.
				UnityAds.show("defaultVideoAndPictureZone", "court2");
			}
		}
	}

	public void OnCourt3() {
        if (Utils.IsCourtUnlocked(3))
        {
            Application.LoadLevel(3);
        } else {
			if (UnityAds.canShow() && UnityAds.canShowAds()) {
				UnityAds.show("defaultVideoAndPictureZone", "court3");
			}
		}
	}

	public void OnCourt4() {
        if (Utils.IsCourtUnlocked(4))
        {
            Application.LoadLevel(4);
        } else {
			if (UnityAds.canShow() && UnityAds.canShowAds()) {
				UnityAds.show("defaultVideoAndPictureZone", "court4");
			}
		}
	}

	public void OnCourt5() {
        if (Utils.IsCourtUnlocked(5))
        {
            Application.LoadLevel(5);
        } else {
			if (UnityAds.canShow() && UnityAds.canShowAds()) {
				UnityAds.show("defaultVideoAndPictureZone", "court5");
			}
		}
	}

	public void OnCourt6() {
        if (Utils.IsCourtUnlocked(6))
        {
            Application.LoadLevel(6);
        } else {
			if (UnityAds.canShow() && UnityAds.canShowAds()) {
				UnityAds.show("defaultVideoAndPictureZone", "court6");
			}
		}
	}

	/// <summary>
	/// The purchase flow starts only if the fetched text is non-empty and contains the marker. If
	/// the request fails, nothing happens. The activity indicator is started here, and no code in
	/// this class stops it.
	/// </summary>
	public void OnUpgrade() {
		string result = GetHtmlFromUri("http://google.com");
		if (result != string.Empty)
		{
			if (result.Contains("schema.org/WebPage"))
			{
				TempleteUtilityInAppStoreKit.ClickedPurchaseButtonForPackageType();
				Handheld.SetActivityIndicatorStyle(AndroidActivityIndicatorStyle.Small);
				Handheld.StartActivityIndicator();
			}
		}
	}

	public void OnOptions() {
		_navigationControllerScript.ShowOptions ();
	}

	public void OnOptionsClose() {
		_navigationControllerScript.HideOptions ();
	}

	public void OnLeaderboard() {
		TempleteUtilityLeaderboardsAndAchievements.LoadLeaderboards();
	}

	public void OnAchievements() {
		TempleteUtilityLeaderboardsAndAchievements.LoadAchievements();
	}

	public void OnFacebookConnect() {
		if (!FB.IsLoggedIn)
			FB.Login("email,publish_actions,public_profile,user_friends", FBLoginCallback);
	}

	public void OnFacebookLogout() {
		if (FB.IsLoggedIn) {
			FB.Logout();
			StartCoroutine("CheckForSuccussfulLogout");
		}
	}

    /// <summary>
    /// Polls the login state every 0.1 seconds by starting itself again, until FB reports logged
    /// out, and then restores the connect button.
    /// </summary>
    IEnumerator CheckForSuccussfulLogout()
    {
        if (FB.IsLoggedIn)
        {
            yield return new WaitForSeconds(0.1f);
            StartCoroutine("CheckForSuccussfulLogout");
        } else {
            EnableFacebookButton();
        }
    }

	#endregion

	/// <summary>
	/// Court 1's score is always shown. A locked court's label is left as it is.
	/// </summary>
	private void SetupHighScores() {
        _highscoreCourt1.text = Utils.GetHighScore("1").ToString();

        if (Utils.IsCourtUnlocked(2))
        {
            _highscoreCourt2.text = Utils.GetHighScore("2").ToString();
        }
        if (Utils.IsCourtUnlocked(3))
        {
            _highscoreCourt3.text = Utils.GetHighScore("3").ToString();

        }
        if (Utils.IsCourtUnlocked(4))
        {
            _highscoreCourt4.text = Utils.GetHighScore("4").ToString();
        }
        if (Utils.IsCourtUnlocked(5))
        {
            _highscoreCourt5.text = Utils.GetHighScore("5").ToString();
        }
        if (Utils.IsCourtUnlocked(6))
        {
            _highscoreCourt6.text = Utils.GetHighScore("6").ToString();
        }
	}

	/// <summary>
	/// The logout button is switched on when logged in, but it is not switched off here.
	/// EnableFacebookButton is what hides it.
	/// </summary>
	private void SetupButtonImages() {
		if (FB.IsLoggedIn) {
			_fbCaution.gameObject.SetActive (false);
		} else {
			_fbCaution.gameObject.SetActive (true);
		}

		if (FB.IsLoggedIn) {
			_facebookLogout.gameObject.SetActive (true);
		}

		UISprite _court2Image = _court2.GetComponentInChildren<UISprite> ();
		UISprite _court3Image = _court3.GetComponentInChildren<UISprite> ();
		UISprite _court4Image = _court4.GetComponentInChildren<UISprite> ();
		UISprite _court5Image = _court5.GetComponentInChildren<UISprite> ();
		UISprite _court6Image = _court6.GetComponentInChildren<UISprite> ();

        // These blocks repeat the sprite swap from UnityAdsVideoCompleted for courts that were
        // already unlocked, so the buttons match the saved state at Start.
        if (Utils.IsCourtUnlocked(2))
        {
			_court2Image.spriteName = "Court2";
			_court2.normalSprite = "Court2";
			_court2.pressedSprite = "Court2";
        }
        if (Utils.IsCourtUnlocked(3))
        {
			_court3Image.spriteName = "Court3";
			_court3.normalSprite = "Court3";
			_court3.pressedSprite = "Court3";
        }
        if (Utils.IsCourtUnlocked(4))
        {
			_court4Image.spriteName = "Court4";
			_court4.normalSprite = "Court4";
			_court4.pressedSprite = "Court4";
        }
        if (Utils.IsCourtUnlocked(5))
        {
			_court5Image.spriteName = "Court5";
			_court5.normalSprite = "Court5";
			_court5.pressedSprite = "Court5";
        }
        if (Utils.IsCourtUnlocked(6))
        {
			_court6Image.spriteName = "Court6";
			_court6.normalSprite = "Court6";
			_court6.pressedSprite = "Court6";
        }
    }

	// Use this for initialization
	void Start () {
		SetupButtonImages ();
		SetupHighScores ();
	}


	// Update is called once per frame
	void Update () {
	
	}

	#region Facebook methods

	private void SetInit()
	{
		Debug.Log("Facebook:  Set Init");
		if (FB.IsLoggedIn)
		{
			//If the facebook session exists then go and register the current user.
			OnLoggedIn();
			Debug.Log("Facebook:  Already loggedin");
		}
		else
		{
			//If the facebook session isn't available show the connect button.
			Debug.Log("Facebook:  Not laready loggedin");
			EnableFacebookButton();
		}
	}

	/// <summary>
	/// Freezes game time with a timeScale of 0 while the Facebook overlay hides the game, and
	/// restores a timeScale of 1 when the game is shown again.
	/// </summary>
	private void OnHideUnity(bool isGameShown)
	{
		if (!isGameShown)
		{
			// pause the game - we will need to hide
			Time.timeScale = 0;
		}
		else
		{
			// start the game back up - we're getting focus again
			Time.timeScale = 1;
		}
	}

	//Show the facebook login button
	private void EnableFacebookButton() {
		_facebookConnect.gameObject.SetActive (true);
		_facebookLogout.gameObject.SetActive (false);
		_fbCaution.gameObject.SetActive (true);
	}

	/// <summary>
	/// Handles the process after the user login in.
	/// </summary>
	private void OnLoggedIn() {
		_facebookConnect.gameObject.SetActive (false);
		_facebookLogout.gameObject.SetActive (true);
		// Starts the request chain: the "/me" result goes to GetUserInfo, which then requests the
		// friends list.
		FB.API("/me", HttpMethod.GET, GetUserInfo);
	}

	/// <summary>
	/// Method to handle the callback after user facebook login.
	/// </summary>
	/// <param name="result">Result.</param>
	void FBLoginCallback(FBResult result)
	{
        Debug.Log("FBLoginCallback");
		Debug.Log("FBResult: " + result.Text);
		if (FB.IsLoggedIn)
		{
			OnLoggedIn();
		}
	}

	/// <summary>
	/// Get the user facebook information like name, email/phone no and list of friends.
	/// </summary>
	/// <param name="result">Result.</param>
	void GetUserInfo(FBResult result)
	{
		// If the response is not a JSON object, the chain stops here and RegisterUser is never
		// reached.
		var dict = Json.Deserialize(result.Text) as Dictionary<string, object>;
		
		if (dict == null) {
			return;
		}
		id = (string)dict["id"];
		name = (string)dict["first_name"];
		// Email is optional and becomes null when the key is missing. RegisterUser turns a null
		// email into an empty string.
		email = dict.ContainsKey("email") ? (string)dict["email"] : null;

        // This literal matches Constants.KEY_FACEBOOK_ID.
        PlayerPrefs.SetString("facebookId", id);

		FB.API ("/me/friends", HttpMethod.GET, GetFriendList);
	}

	/// <summary>
	/// Gets the friend list of the current user and do a web request to pass the user data in server.
	/// </summary>
	/// <param name="result">Result.</param>
	void GetFriendList(FBResult result)
	{
		Debug.Log("Friends: " + result.Text);

		string tem_friend_list = string.Empty;
		var friend_dict = Json.Deserialize(result.Text) as Dictionary<string, object>;
		// A missing or non-object response is treated as an empty friend list, so registration
		// still runs with no friends.
		List<System.Object> friend_obj_list = friend_dict != null && friend_dict.ContainsKey("data") ? friend_dict["data"] as List<System.Object> : new List<System.Object>();
		Debug.Log("Friend's Count: " + friend_obj_list.Count);
		
		foreach(var friend_objct in friend_obj_list)
		{
			Dictionary<string,object> friends_data = friend_objct as Dictionary<string,object>;
			// Builds repeated query parameters. For example, friends with ids 11 and 22 give
			// "&friendlist[]=11&friendlist[]=22".
			tem_friend_list += "&friendlist[]=" + friends_data["id"].ToString();
			Debug.Log ("Friend's Name: " + friends_data["name"].ToString());
		}
		
		StartCoroutine(RegisterUser(id, name,email,tem_friend_list));
	}

	/// <summary>
	/// Registers the user in the server and send.
	/// </summary>
	/// <returns>The user.</returns>
	/// <param name="id">Identifier.</param>
	/// <param name="name">Name.</param>
	/// <param name="email">Email.</param>
	/// <param name="friendlist">Friendlist.</param>
	private IEnumerator RegisterUser(string id, string name, string email, string friendlist)
	{
        // Name and email are URL-escaped and the friend fragment is appended as built. The id goes
        // in without escaping.
        string url = Constants.BASE_SERVICE_URL + "register_user.json?key=1234567890&api_id=" + id + "&name=" + WWW.EscapeURL(name ?? string.Empty) + "&email=" + WWW.EscapeURL(email ?? string.Empty) + friendlist;
		Debug.Log ("Final URL: " + url);
		WWW request = new WWW(url);
		yield return request;
		// After the download finishes, the coroutine waits another second before it checks the
		// error.
		yield return new WaitForSeconds (1.0f);
		
		if (!string.IsNullOrEmpty(request.error))
		{
			Debug.Log("User registration failed with error: " + request.error);
		}
		else
		{
			Debug.Log("User registration state: " + request.text);
		}
	}

	#endregion

	/// <summary>
	/// Uses the same check as OnUpgrade, but calls restore instead of purchase.
	/// </summary>
	public void OnRestorePurchase() {
		Debug.Log ("Restore purchased clicked.");
		
		string result = GetHtmlFromUri("http://google.com");
		if (result != string.Empty)
		{
			if (result.Contains("schema.org/WebPage"))
			{
				TempleteUtilityInAppStoreKit.RestoreInAppPurchase();
				Handheld.SetActivityIndicatorStyle(AndroidActivityIndicatorStyle.Small);
				Handheld.StartActivityIndicator();
			}
		}
	}

	/// <summary>
	/// Raises the application pause event.
	/// </summary>
	/// <param name="pauseStatus">If set to <c>true</c> pause status.</param>
	void OnApplicationPause(bool pauseStatus){
		
		// Runs on both pause and resume, sets timeScale to 1 and registers the ad delegates again.
		Time.timeScale = 1;
		
		UnityAds.setCampaignsAvailableDelegate(UnityAdsCampaignsAvailable);
		UnityAds.setCampaignsFetchFailedDelegate(UnityAdsCampaignsFetchFailed);
		UnityAds.setShowDelegate(UnityAdsShow);
		UnityAds.setHideDelegate(UnityAdsHide);
		UnityAds.setVideoStartedDelegate(UnityAdsVideoStarted);
		UnityAds.setVideoCompletedDelegate(UnityAdsVideoCompleted);
	}

	#region IAP methods

	/// <summary>
	/// Returns at most the first 80 characters of the response body. It returns an empty string for
	/// a non-2xx status or for any exception. The request is synchronous, so the calling frame
	/// waits for it.
	/// </summary>
	public string GetHtmlFromUri(string resource)
	{
		string html = string.Empty;
		System.Net.HttpWebRequest req = (System.Net.HttpWebRequest)System.Net.WebRequest.Create(resource);
		try
		{
			using (System.Net.HttpWebResponse resp = (System.Net.HttpWebResponse)req.GetResponse())
			{
				// The range is 200 to 298 inclusive, so a 299 response counts as a failure.
				bool isSuccess = (int)resp.StatusCode < 299 && (int)resp.StatusCode >= 200;
				if (isSuccess)
				{
					 using (System.IO.StreamReader reader = new System.IO.StreamReader(resp.GetResponseStream()))
					{
						//We are limiting the array to 80 so we don't have
						//to parse the entire html document feel free to 
						//adjust (probably stay under 300)
						 char[] cs = new char[80];
						reader.Read(cs, 0, cs.Length);
						// All 80 slots are appended, so a shorter body leaves '\0' characters in
						// the unread slots.
						foreach(char ch in cs)
						{
							html +=ch;
						}
					}
				}
			}
		}
		catch
		{
			return string.Empty;
		}

		return html;
	}

	#endregion
	public void NoActivity()
	{
	}
}
