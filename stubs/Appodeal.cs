// Stand-in for the Appodeal ad service (AppodealAds.Unity.Api): no ads are served; it prints what it
// would initialise, show or hide.
using System;
using System.Linq;

namespace AppodealAds.Unity.Api
{
    public static class Appodeal
    {
        public const int INTERSTITIAL = 1;
        public const int REWARDED_VIDEO = 2;
        public const int BANNER = 4;
        public const int BANNER_BOTTOM = 8;

        private static readonly string[] _names = { "interstitial", "rewarded video", "banner", "bottom banner" };

        public static void initialize(string appKey, int adTypes) => Console.WriteLine("Appodeal: initialise " + Names(adTypes));

        public static void show(int adTypes) => Console.WriteLine("Appodeal: show " + Names(adTypes));

        public static void hide(int adTypes) => Console.WriteLine("Appodeal: hide " + Names(adTypes));

        private static string Names(int adTypes) => string.Join(", ", _names.Where((name, bit) => (adTypes & 1 << bit) != 0));
    }
}
