/*
 * Wraps the Google Mobile Ads banner and interstitial in static members, so any script can call
 * them without an instance. The banner is created, loaded and hidden only once, and later calls
 * just show or hide it. Each interstitial request destroys the previous ad, loads a fresh one and
 * shows it from its AdLoaded handler.
 */
using UnityEngine;
using GoogleMobileAds.Api;


public class AdsController : MonoBehaviour {
	private static BannerView bannerView;
	private static AdRequest request;
	public static InterstitialAd interstitial;
	private static AdRequest interstitialRequest;

	public static void InitializeInterstitialAd() {
		if (interstitial != null) {
			interstitial.Destroy();
		}
		interstitial = new InterstitialAd("YOUR_INTERSTITIAL_AD_UNIT_ID");
		interstitialRequest = new AdRequest.Builder().Build();
		interstitial.LoadAd(interstitialRequest);
	}

	/// <summary>
	/// Repeated calls return early, so the banner stays the one created first and keeps its shown
	/// or hidden state.
	/// </summary>
	public static void InitializeBannerAd() {
		if (bannerView != null) {
			return;
		}

		bannerView = new BannerView("YOUR_BANNER_AD_UNIT_ID", AdSize.Banner, AdPosition.Bottom);
		request = new AdRequest.Builder().Build();
		bannerView.LoadAd(request);
		
		HideBannerAd ();
	}

	public static void ShowBannerAd() {
		if (bannerView != null) {
			bannerView.Show();
		}
	}

	public static void HideBannerAd() {
		if (bannerView != null) {
			bannerView.Hide();
		}
	}

	public static void ShowInterstitialAd() {
		InitializeInterstitialAd ();
		// The handler subscribes to the new instance, because InitializeInterstitialAd has just
		// replaced the old one.
		interstitial.AdLoaded += OnAdLoadedSuccess;
	}

	private static void OnAdLoadedSuccess(object sender, System.EventArgs args) {
		interstitial.Show();
	}

	private void Start() {
	}

	private static void OnBannerClicked() {
		Debug.Log("Clicked!\n");
	}

	private static void OnBannerLoaded() {
		Debug.Log("iAD Loaded!\n");
	}

	void Update() {
		
	}
}
