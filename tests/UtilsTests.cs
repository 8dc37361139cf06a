/*
 * Checks the Utils helpers over PlayerPrefs and the trajectory formula, starting from the prefs
 * the GameTest constructor clears.
 */
using UnityEngine;
using Xunit;

public class UtilsTests : GameTest
{
	[Fact]
	public void UtilsKeepTheirRules()
	{
		// Only the first call after the prefs are cleared reports a first launch.
		Assert.True(Utils.IsApplicationLaunchFirstTimeAfterInstallation());
		Assert.False(Utils.IsApplicationLaunchFirstTimeAfterInstallation());

		Assert.True(Utils.GetSoundStatus());
		Assert.True(Utils.GetMusicStatus());
		PlayerPrefs.SetString(Constants.KEY_SOUND_STATUS, "Off");
		PlayerPrefs.SetString(Constants.KEY_MUSIC_STATUS, "Off");
		Assert.False(Utils.GetSoundStatus());
		Assert.False(Utils.GetMusicStatus());
		PlayerPrefs.SetString(Constants.KEY_SOUND_STATUS, "On");
		Assert.True(Utils.GetSoundStatus());

		Utils.UnlockCourt(5);
		Assert.Equal(1, PlayerPrefs.GetInt(Constants.KEY_COURT_5_STATUS));
		Assert.False(Utils.IsCourtUnlocked(4));
		Utils.SetHighScore(12, "4");
		Assert.Equal(12, PlayerPrefs.GetInt(Constants.KEY_HIGH_SCORE_COURT_4));

		Vector3 point = Utils.plotTrajectoryAtTime(new Vector3(0, 1, 0), new Vector3(0, 10, 5), 2f);
		Assert.Equal(0f, point.x);
		// Traced: y = 1 + 10·2 − ½·9.81·2² = 1 + 20 − 19.62, and z = 5·2 = 10.
		Assert.Equal(1f + 20f - 19.62f, point.y, 3);
		Assert.Equal(10f, point.z);
	}
}
