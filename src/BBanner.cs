/*
 * Loads one interstitial ad in Start and lets ShowAds display it when it is loaded and a whole
 * minute has passed since Base.instance.adsTime, which ShowAds then restamps and saves.
 */
using System;
using UnityEngine;
using GoogleMobileAds.Api;

public class BBanner : MonoBehaviour {
	public static BBanner instance;
	// Ads
	InterstitialAd interstitial;

	void Start() {
		if (instance == null) {
			instance = this;
		}
		RequestInterstitial ();
	}

	public void ShowAds() {
		// Ads
		DateTime newAdsTime = System.DateTime.Now;
		// The cast truncates, so 59.9 elapsed minutes gives 0 and the ad is skipped.
		int adEveryMinutes = (int)(newAdsTime - Base.instance.adsTime).TotalMinutes;
		if (adEveryMinutes >= 1 && interstitial.IsLoaded()) {
			interstitial.Show();
			Base.instance.adsTime = System.DateTime.Now;
			Base.instance.Save ();
		}
	}

	public void RequestInterstitial() {
		string adUnitId = "YOUR_INTERSTITIAL_AD_UNIT_ID";
		interstitial = new InterstitialAd(adUnitId);
		AdRequest request = new AdRequest.Builder().Build();
		interstitial.LoadAd(request);
	}
}
