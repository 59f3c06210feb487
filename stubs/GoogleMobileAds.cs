// Stand-in for Google Mobile Ads (GoogleMobileAds.Api). No ad service is rebuilt and no network call is
// made: an ad loads at once, and what is shown or hidden is kept so a run can print it.
using System.Collections.Generic;

namespace GoogleMobileAds.Api
{
    public enum AdPosition { Top, Bottom }

    public class AdSize
    {
        public static readonly AdSize Banner = new AdSize();
    }

    public class AdRequest
    {
        public class Builder
        {
            public AdRequest Build() { return new AdRequest(); }
        }
    }

    public class BannerView
    {
        public static readonly List<BannerView> created = new List<BannerView>();
        public bool visible;

        public BannerView(string adUnitId, AdSize adSize, AdPosition position) { created.Add(this); }
        // A loaded banner shows.
        public void LoadAd(AdRequest request) { visible = true; }
        public void Show() { visible = true; }
        public void Hide() { visible = false; }
    }

    public class InterstitialAd
    {
        public static readonly List<InterstitialAd> created = new List<InterstitialAd>();
        public static int shown;
        bool loaded;

        public InterstitialAd(string adUnitId) { created.Add(this); }
        public void LoadAd(AdRequest request) { loaded = true; }
        public bool IsLoaded() { return loaded; }
        // An interstitial shows once.
        public void Show() { loaded = false; shown++; }
    }
}
