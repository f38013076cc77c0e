using ChartboostSDK;
using UnityEngine;

namespace Assets.Scripts
{
    /// <summary>
    /// Keeps an interstitial cached and shows it.
    /// </summary>
    public class ChartBoostManager : MonoBehaviour
    {
        public static ChartBoostManager Instance;

        void Awake()
        {
            Instance = this;
        }

        public void RequestInterstitial()
        {
            Chartboost.cacheInterstitial(CBLocation.Default);
        }

        /// <summary>
        /// Shows the cached one, if any, and caches the next.
        /// </summary>
        public void ShowInterstitial()
        {
            if (Chartboost.hasInterstitial(CBLocation.Default))
            {
                Chartboost.showInterstitial(CBLocation.Default);
            }

            RequestInterstitial();
        }
    }
}
