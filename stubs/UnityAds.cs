// Stand-in for Unity Ads (UnityEngine.Advertisements). No ad service is rebuilt: once initialized an
// ad is ready, and the shows are counted so a run can print them.
namespace UnityEngine.Advertisements
{
    public static class Advertisement
    {
        public static bool isInitialized;
        public static int shown;
        public static void Initialize(string gameId, bool testMode) { isInitialized = true; }
        public static bool IsReady() { return isInitialized; }
        public static void Show() { shown++; }
    }
}
