// Stand-in for the Chartboost ad SDK (an ad service, not rebuilt here): it keeps which locations
// have an interstitial cached, and showing one prints a line.
using UnityEngine;

namespace ChartboostSDK
{
    public class CBLocation
    {
        public static readonly CBLocation Default = new CBLocation();
    }

    public static class Chartboost
    {
        static System.Collections.Generic.HashSet<CBLocation> cached = new System.Collections.Generic.HashSet<CBLocation>();

        public static void cacheInterstitial(CBLocation location) => cached.Add(location);

        public static bool hasInterstitial(CBLocation location) => cached.Contains(location);

        public static void showInterstitial(CBLocation location)
        {
            if (cached.Remove(location))
            {
                Debug.Log("Chartboost interstitial shown");
            }
        }
    }
}
