// Stand-in for Google Mobile Ads, an ad service (plain stand-in): banners and interstitials show nothing,
// but whether they are loaded and showing can be read. An interstitial loads on a later frame.
using System;
using UnityEngine;

namespace GoogleMobileAds.Api
{
	public class AdRequest
	{
		public class Builder
		{
			public AdRequest Build() { return new AdRequest(); }
		}
	}

	public class AdSize
	{
		public static readonly AdSize Banner = new AdSize();
	}

	public enum AdPosition { Top, Bottom }

	public class BannerView
	{
		// The last banner made, as the device would show it.
		public static BannerView Last { get; private set; }

		public BannerView(string adUnitId, AdSize size, AdPosition position) { Last = this; }
		public bool IsLoaded { get; private set; }
		public bool IsShowing { get; private set; }
		public void LoadAd(AdRequest request) { IsLoaded = true; IsShowing = true; }
		public void Show() { IsShowing = true; }
		public void Hide() { IsShowing = false; }
	}

	public class InterstitialAd
	{
		public InterstitialAd(string adUnitId) { }
		public event EventHandler<EventArgs> AdLoaded;
		public bool IsLoaded { get; private set; }
		public bool IsShowing { get; private set; }

		public void LoadAd(AdRequest request)
		{
			UnityPlayer.Later(() => {
				IsLoaded = true;
				if (AdLoaded != null) AdLoaded(this, EventArgs.Empty);
			});
		}

		public void Show() { IsShowing = IsLoaded; }
		public void Destroy() { AdLoaded = null; IsShowing = false; }
	}
}
