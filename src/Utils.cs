/*
 * Static helpers for NGUI tween lookup, button collider toggling, projectile path plotting, and
 * settings, upgrade, high-score and court-unlock state kept in PlayerPrefs. Unset keys read as 0
 * or an empty string, so each flag's default depends on which value the code tests.
 */
using UnityEngine;

public class Utils : MonoBehaviour {
	
	public Utils(){}
	
	
	/// <summary>
	/// Returns the tween on the widget's GameObject, or null when none is attached.
	/// </summary>
	public static TweenAlpha GetTweenAlphaOfPanel(UIPanel panel)
	{
		return panel.gameObject.GetComponent<TweenAlpha>();
	}
	
	public static TweenPosition GetTweenPositionOfPanel(UIPanel panel)
	{
		return panel.gameObject.GetComponent<TweenPosition>();
	}
	
	public static TweenAlpha GetTweenAlphaOfTexture(UITexture texture)
	{
		return texture.gameObject.GetComponent<TweenAlpha>();
	}
	
	public static TweenPosition GetTweenPositionOfTexture(UITexture texture)
	{
		return texture.gameObject.GetComponent<TweenPosition>();
	}
	
	public static TweenAlpha GetTweenAlphaOfButton(UIButton button)
	{
		return button.gameObject.GetComponent<TweenAlpha>();
	}
	
	public static TweenPosition GetTweenPositionOfButton(UIButton button)
	{
		return button.gameObject.GetComponent<TweenPosition>();
	}
	
	
	public static TweenAlpha GetTweenAlphaOfSprite(UISprite sprite)
	{
		return sprite.gameObject.GetComponent<TweenAlpha>();
	}
	
	public static TweenPosition GetTweenPositionOfSprite(UISprite sprite)
	{
		return sprite.gameObject.GetComponent<TweenPosition>();
	}
	
	public static bool GetMusicStatus()
	{
		// An unset key reads as empty, so music counts as on unless it was saved as "Off". Sound
		// below follows the same rule.
		string musicStatus = PlayerPrefs.GetString("musicStatus");
		if (musicStatus == "Off")
		{
			return false;
		}
		return true;
	}
	
	public static bool GetSoundStatus()
	{
		string soundStatus = PlayerPrefs.GetString("soundStatus");
		if (soundStatus == "Off")
		{
			return false;
		}
		return true;
	}
	
	public static bool IsApplicationLaunchFirstTimeAfterInstallation()
	{
		// A stored 0 also covers an unset key. Because this writes 1, only the first call ever
		// returns true.
		int firstTimeLaunch = PlayerPrefs.GetInt("isFirstTimeLaunch");
		if (firstTimeLaunch == 0)
		{
			// We Set 1 as firstTimeLaunch has been occued
			PlayerPrefs.SetInt("isFirstTimeLaunch", 1);
			return true;
		}
		return false;
	}
	
	// Call This During On Awake 
	public static void DisableButton(UIButton button)
	{
		// Disabling the BoxCollider stops the button from receiving touches. This fails if no
		// BoxCollider is attached.
		button.gameObject.GetComponent<BoxCollider>().enabled = false;
	}
	
	public static void EnableButton(UIButton button)
	{
		button.gameObject.GetComponent<BoxCollider>().enabled = true;
	}
	
	// Game Related Methods 
	public static Vector3 plotTrajectoryAtTime(Vector3 start, Vector3 startVelocity, float time)
	{
    	// With velocity (0,10,0), gravity (0,-9.81,0) and t=1, y is 10 - 4.905 = 5.095.
    	return start + startVelocity*time + Physics.gravity*time*time*0.5f;
	}
	
	public static Vector3 plotTrajectory(Vector3 start, Vector3 startVelocity, float timestep, float maxTime)
	{
    	var prev = start;
    	// Samples at multiples of timestep until maxTime, stopping before the first segment that
    	// hits a collider. With timestep 0.1 and maxTime 0.35 it checks 0.1, 0.2 and 0.3, then
    	// stops at 0.4.
    	for (var i=1; ; i++) 
		{
        	var t = timestep * i;
        	if (t > maxTime) break;
        	var pos = plotTrajectoryAtTime(start, startVelocity, t);
        	if (Physics.Linecast(prev, pos))
            	break;
        	Debug.DrawLine(prev, pos, Color.red);
        	prev = pos;
    	}
		return prev;
	}
	
	// UPGRADE RELATED METHODS 
	//==========================================================	
	public static void SetGameIsUpgraded()
	{
		PlayerPrefs.SetInt("upgraded", 1);
	}
	
	public static bool GetGameIsUpgraded()
	{
		int upgraded = PlayerPrefs.GetInt("upgraded");
		// Only 1 counts as upgraded, which is the value SetGameIsUpgraded writes.
		if (upgraded == 1)
		{
			return true;
		}
		return false;
	}
	
	
	// =============================================================
	public static void SetHighScore(int highScore, string sceneNumber)
	{
		// For scene "2" the key is "highscore2". A scene with nothing saved reads as 0.
		PlayerPrefs.SetInt("highscore" + sceneNumber, highScore);
	}
	
	public static int GetHighScore(string sceneNumber)
	{
		return PlayerPrefs.GetInt("highscore" + sceneNumber);
	}
	
	// Court Locking Mechanism 
	public static bool IsCourtUnlocked(int courtNumber)
	{
		// Any nonzero value counts as unlocked, so a court that was never saved stays locked.
		int key = PlayerPrefs.GetInt("isCourtUnlocked" + courtNumber);
		if (key == 0)
		{
			return false;
		}
		return true;
	}
	
	public static void UnlockCourt(int courtNumber)
	{
		PlayerPrefs.SetInt("isCourtUnlocked" + courtNumber, 1);
	}
}
