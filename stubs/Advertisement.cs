// Stand-in for the Unity Ads service (UnityEngine.Advertisements): no ads are fetched or shown.
// It keeps what it was told so that a run can read it; see README.md.
namespace UnityEngine.Advertisements
{
    public static class Advertisement
    {
        public static string gameId;
        public static int shown;
        /// <summary>No ad is ever on screen here.</summary>
        public static bool isShowing;

        public static void Initialize(string appId, bool testMode) { gameId = appId; }

        /// <summary>An ad is ready once the service was initialized.</summary>
        public static bool IsReady() { return gameId != null; }

        public static void Show() { shown++; }
    }
}
