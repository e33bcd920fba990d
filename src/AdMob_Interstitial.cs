using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using GoogleMobileAds.Api;

/// <summary>
/// The interstitial beside AdMob, on the InterstitialAd object: on start it loads a full-screen
/// ad, and DeadMessage shows it.
/// </summary>
public class AdMob_Interstitial : MonoBehaviour
{
    public string adUnitId;
    public InterstitialAd interstitial;
    public AdRequest request;

    void Start()
    {
        RequestInterstitial();
    }

    void RequestInterstitial()
    {
        adUnitId = "ca-app-pub-0000000000000000/0000000000";
        interstitial = new InterstitialAd(adUnitId);
        AdRequest request = new AdRequest.Builder().Build();
        interstitial.LoadAd(request);
    }

    /// <summary>
    /// Received by SendMessage from PlayerHealth, PlayerHealth_EX and Pause_EX; shows the ad once
    /// it has loaded.
    /// </summary>
    void DeadMessage()
    {
        if (interstitial.IsLoaded())
        {
            interstitial.Show();
        }
    }
}
