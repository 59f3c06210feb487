// Stand-in for the Heyzap SDK (Heyzap). No ad service is rebuilt: a fetch makes an interstitial
// ready at once, and the shows are counted so a run can print them.
namespace Heyzap
{
    public static class HeyzapAds
    {
        public const int FLAG_NO_OPTIONS = 0;
        public static void Start(string publisherId, int options) { }
    }

    public static class HZInterstitialAd
    {
        public static bool available;
        public static int shown;
        public static void Fetch() { available = true; }
        public static bool IsAvailable() { return available; }
        public static void Show() { available = false; shown++; }
    }
}
