// Stand-in for Unity Ads, a video ad service (plain stand-in): show plays a video at once, calling the
// show, video started, video completed and hide delegates in turn. Skips: the viewer skips the videos.
using System;

public static class UnityAds
{
	static Action _campaignsAvailable, _campaignsFetchFailed, _show, _hide, _videoStarted;
	static Action<string, bool> _videoCompleted;

	public static void setCampaignsAvailableDelegate(Action action) { _campaignsAvailable = action; }
	public static void setCampaignsFetchFailedDelegate(Action action) { _campaignsFetchFailed = action; }
	public static void setShowDelegate(Action action) { _show = action; }
	public static void setHideDelegate(Action action) { _hide = action; }
	public static void setVideoStartedDelegate(Action action) { _videoStarted = action; }
	public static void setVideoCompletedDelegate(Action<string, bool> action) { _videoCompleted = action; }

	public static bool Skips;

	public static bool canShow() { return true; }
	public static bool canShowAds() { return true; }

	public static bool show(string zoneId, string rewardItemKey)
	{
		if (_show != null) _show();
		if (_videoStarted != null) _videoStarted();
		if (_videoCompleted != null) _videoCompleted(rewardItemKey, Skips);
		if (_hide != null) _hide();
		return true;
	}
}
