/*
 * Loads one interstitial ad when the scene starts and shows it on request, pausing the game while
 * it is up. ShowInterstitial sets time scale and audio volume to zero, but only once the ad has
 * loaded. The closing handler restores time scale 1, and restores full volume unless the mute
 * preference is set. The closed handler destroys the ad. Game.Go calls ShowInterstitial on the
 * Main Camera's instance.
 */
using System;
using UnityEngine;

using GoogleMobileAds;
using GoogleMobileAds.Api;

public class GoogleMobileAdsDemoScript : MonoBehaviour
{

	private BannerView bannerView;
	private InterstitialAd interstitial;

	public GoogleMobileAdsDemoScript()
	{
	}


	private void Start()
	{
		RequestInterstitial();
	}

	// An interstitial that was never shown and closed is released with its scene.
	private void OnDestroy()
	{
		interstitial.Destroy();
	}

	/// <summary>
	/// Creates a bottom smart banner, wires its events to the logging handlers in the banner
	/// region, and starts loading it.
	/// </summary>
	private void RequestBanner()
	{
		string adUnitId = string.Empty;
		bannerView = new BannerView(adUnitId, AdSize.SmartBanner, AdPosition.Bottom);
		// Register for ad events.
		bannerView.AdLoaded += this.HandleAdLoaded;
		bannerView.AdFailedToLoad += this.HandleAdFailedToLoad;
		bannerView.AdOpened += this.HandleAdOpened;
		bannerView.AdClosing += this.HandleAdClosing;
		bannerView.AdClosed += this.HandleAdClosed;
		bannerView.AdLeftApplication += this.HandleAdLeftApplication;
		// Load a banner ad.
		bannerView.LoadAd(new AdRequest.Builder().Build());
	}


	private void RequestInterstitial()
	{
		string adUnitId = "ca-app-pub-XXXXXXXXXXXXXXXX/XXXXXXXXXX";
		// Create an interstitial.
		interstitial = new InterstitialAd(adUnitId);
		// Register for ad events.
		interstitial.AdLoaded += this.HandleInterstitialLoaded;
		interstitial.AdFailedToLoad += this.HandleInterstitialFailedToLoad;
		interstitial.AdOpened += this.HandleInterstitialOpened;
		interstitial.AdClosing += this.HandleInterstitialClosing;
		interstitial.AdClosed += this.HandleInterstitialClosed;
		interstitial.AdLeftApplication += this.HandleInterstitialLeftApplication;
		// Load an interstitial ad.
		interstitial.LoadAd(new AdRequest.Builder().Build());
	}

	public void ShowInterstitial()
	{
		// If the ad has not loaded, nothing is paused or muted and the game carries on.
		if (interstitial.IsLoaded())
		{
			// HandleInterstitialClosing is what sets the time scale back to 1 after this pause.
			Time.timeScale = 0;
			AudioListener.volume = 0;
			interstitial.Show();
			
		}
		else
		{
			print("Interstitial is not ready yet.");
			
		}
	}

	#region Banner callback handlers

	/// <summary>
	/// Banner handlers only log the event.
	/// </summary>
	public void HandleAdLoaded(object sender, EventArgs args)
	{
		print("HandleAdLoaded event received.");
	}

	public void HandleAdFailedToLoad(object sender, AdFailedToLoadEventArgs args)
	{
		print("HandleFailedToReceiveAd event received with message: " + args.Message);
	}

	public void HandleAdOpened(object sender, EventArgs args)
	{
		print("HandleAdOpened event received");
	}

	void HandleAdClosing(object sender, EventArgs args)
	{
		print("HandleAdClosing event received");
	}

	public void HandleAdClosed(object sender, EventArgs args)
	{
		print("HandleAdClosed event received");
	}

	public void HandleAdLeftApplication(object sender, EventArgs args)
	{
		print("HandleAdLeftApplication event received");
	}

	#endregion

	#region Interstitial callback handlers

	/// <summary>
	/// Interstitial load, failure, open and leave events only log; closing and closed do the real
	/// work.
	/// </summary>
	public void HandleInterstitialLoaded(object sender, EventArgs args)
	{
		print("HandleInterstitialLoaded event received.");
	}

	public void HandleInterstitialFailedToLoad(object sender, AdFailedToLoadEventArgs args)
	{
		print("HandleInterstitialFailedToLoad event received with message: " + args.Message);
	}

	public void HandleInterstitialOpened(object sender, EventArgs args)
	{
		print("HandleInterstitialOpened event received");
	}

	void HandleInterstitialClosing(object sender, EventArgs args)
	{
		print("HandleInterstitialClosing event received");
		// Undoes ShowInterstitial's pause; audio stays silent while the mute preference is
		// nonzero, so the player's mute choice stays in force.
		Time.timeScale = 1;
		if(PlayerPrefs.GetInt("mute")==0){
			AudioListener.volume = 1;
		}
	}

	public void HandleInterstitialClosed(object sender, EventArgs args)
	{
		print("HandleInterstitialClosed event received");
		// The ad cannot be shown again after this; RequestInterstitial, called from Start, is the
		// only place that creates one.
		interstitial.Destroy();
	}

	public void HandleInterstitialLeftApplication(object sender, EventArgs args)
	{
		print("HandleInterstitialLeftApplication event received");
	}

	#endregion
}
