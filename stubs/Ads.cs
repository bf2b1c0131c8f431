// Stand-ins for the three ad SDKs (Google Mobile Ads, Audience Network, Appodeal), which can't be had
// here: only the members GamePlayManager calls. There is no ad network, so no ad ever loads.
using System;
using UnityEngine;
using AppodealAds.Unity.Common;

namespace GoogleMobileAds.Api {

	public class AdSize {
		public static readonly AdSize Banner = new AdSize ();
	}

	public enum AdPosition { Top }

	public class AdRequest {
		public class Builder {
			public AdRequest Build () {
				return new AdRequest ();
			}
		}
	}

	public class BannerView {
		public BannerView (string adUnitId, AdSize size, AdPosition position) {
		}

		public void LoadAd (AdRequest request) {
		}
	}

	public class InterstitialAd {
		public event EventHandler OnAdFailedToLoad;

		public InterstitialAd (string adUnitId) {
		}

		public void LoadAd (AdRequest request) {
		}

		public bool IsLoaded () {
			return false;
		}

		public void Show () {
		}
	}
}

namespace GoogleMobileAds.Common {
}

namespace AudienceNetwork {

	public enum AdSize { BANNER_HEIGHT_50 }

	/// <summary>LoadAd answers through the error delegate: there is no fill.</summary>
	public class AdView {
		public Action AdViewDidLoad, AdViewWillLogImpression, AdViewDidClick;
		public Action<string> AdViewDidFailWithError;

		public AdView (string placementId, AdSize size) {
		}

		public void Register (GameObject gameObject) {
		}

		public void LoadAd () {
			AdViewDidFailWithError?.Invoke ("no fill");
		}

		public void Show (double y) {
		}
	}

	/// <summary>LoadAd answers through the error delegate: there is no fill.</summary>
	public class InterstitialAd {
		public Action InterstitialAdDidLoad, InterstitialAdWillLogImpression, InterstitialAdDidClick;
		public Action<string> InterstitialAdDidFailWithError;

		public InterstitialAd (string placementId) {
		}

		public void Register (GameObject gameObject) {
		}

		public void LoadAd () {
			InterstitialAdDidFailWithError?.Invoke ("no fill");
		}

		public void Dispose () {
		}
	}
}

namespace AppodealAds.Unity.Api {

	public static class Appodeal {
		public const int INTERSTITIAL = 1, SKIPPABLE_VIDEO = 2, NON_SKIPPABLE_VIDEO = 4;
		static IInterstitialAdListener listener;

		public static void disableLocationPermissionCheck () {
		}

		/// <summary>Tells the listener set before it that the interstitial failed to load.</summary>
		public static void initialize (string appKey, int adTypes) {
			listener?.onInterstitialFailedToLoad ();
		}

		public static bool isLoaded (int adTypes) {
			return false;
		}

		public static void show (int adTypes) {
		}

		public static void setInterstitialCallbacks (IInterstitialAdListener listener) {
			Appodeal.listener = listener;
		}
	}
}

namespace AppodealAds.Unity.Common {

	public interface IInterstitialAdListener {
		void onInterstitialLoaded ();
		void onInterstitialFailedToLoad ();
		void onInterstitialShown ();
		void onInterstitialClosed ();
		void onInterstitialClicked ();
	}
}
