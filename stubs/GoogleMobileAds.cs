// Stand-in for the Google Mobile Ads plug-in (GoogleMobileAds.Api, GoogleMobileAds.Common),
// written from what the game's scripts call. No ad service is reached and nothing is shown: each
// ad records what was requested and shown in Host.Ads, so a run can read it.
using GoogleMobileAds.Common;

namespace GoogleMobileAds.Common
{
    internal static class AdLog
    {
        internal static void Add(string entry) { StandIn.Host.ads.Add(entry); }
    }
}

namespace GoogleMobileAds.Api
{
    public static class MobileAds
    {
        public static void Initialize(string appId) { AdLog.Add("initialize " + appId); }
    }

    public class AdRequest
    {
        public class Builder
        {
            public AdRequest Build() { return new AdRequest(); }
        }
    }

    public class AdSize
    {
        readonly string name;

        AdSize(string name) { this.name = name; }

        public static readonly AdSize SmartBanner = new AdSize("smart banner");

        public override string ToString() { return name; }
    }

    public enum AdPosition
    {
        Top = 0,
        Bottom = 1
    }

    public class BannerView
    {
        readonly string adUnitId;

        public BannerView(string adUnitId, AdSize adSize, AdPosition position)
        {
            this.adUnitId = adUnitId;
            AdLog.Add("banner " + adUnitId + " " + adSize + " " + position);
        }

        public void LoadAd(AdRequest request) { AdLog.Add("banner load " + adUnitId); }
        public void Show() { AdLog.Add("banner show " + adUnitId); }
        public void Hide() { AdLog.Add("banner hide " + adUnitId); }
        public void Destroy() { AdLog.Add("banner destroy " + adUnitId); }
    }

    /// <summary>A full-screen ad: loaded, it can be shown.</summary>
    public class InterstitialAd
    {
        readonly string adUnitId;
        bool loaded;

        public InterstitialAd(string adUnitId)
        {
            this.adUnitId = adUnitId;
            AdLog.Add("interstitial " + adUnitId);
        }

        public void LoadAd(AdRequest request)
        {
            loaded = true;
            AdLog.Add("interstitial load " + adUnitId);
        }

        public bool IsLoaded() { return loaded; }

        public void Show()
        {
            if (loaded) AdLog.Add("interstitial show " + adUnitId);
        }

        public void Destroy()
        {
            loaded = false;
            AdLog.Add("interstitial destroy " + adUnitId);
        }
    }
}
