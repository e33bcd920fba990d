/*
 * Shows a banner ad with the Google Mobile Ads plugin. Start initializes the SDK with the app id
 * and then calls RequestBanner, which builds a smart-size banner at the top of the screen, loads a
 * request into it and shows it. _waitConnect does the same but waits one second before loading.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using GoogleMobileAds.Api;

public class AdMob : MonoBehaviour
{
    public string adUnitId;
    public BannerView bannerView;
    public AdRequest request;

    void Start()
    {
        string appid = "ca-app-pub-0000000000000000~0000000000";
        MobileAds.Initialize(appid);
        RequestBanner();
    }

    void RequestBanner()
    {
        adUnitId = "ca-app-pub-0000000000000000/0000000000";
        bannerView = new BannerView(adUnitId, AdSize.SmartBanner, AdPosition.Top);
        AdRequest request = new AdRequest.Builder().Build();
        bannerView.LoadAd(request);
        bannerView.Show();
    }

    IEnumerator _waitConnect()
    {
        adUnitId = "ca-app-pub-0000000000000000/0000000000";
        bannerView = new BannerView(adUnitId, AdSize.SmartBanner, AdPosition.Top);
        AdRequest request = new AdRequest.Builder().Build();
        yield return new WaitForSeconds(1.0f);
        bannerView.LoadAd(request);
        bannerView.Show();
    }

    void Update()
    {

    }

    /// <summary>
    /// Uses the current bannerView, so a banner must already have been created by RequestBanner or
    /// _waitConnect.
    /// </summary>
    void DestroyMessage()
    {
        bannerView.Hide();
        bannerView.Destroy();
    }
}
