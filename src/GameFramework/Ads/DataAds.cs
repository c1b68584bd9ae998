using GameFramework.Ads.Networks;

namespace GameFramework.Ads
{
    /// <summary>
    /// Ads settings: consent, banner, interstitial and rewarded timings, and the networks in the
    /// order they are tried. Delays and timeouts are in seconds.
    /// </summary>
    public class DataAds : DataCore
    {
        public bool RequestConsent;
        public bool OnlyEuroCountry;

        public bool ShowBannerOnStart;
        public BannerPosition BannerPosition;
        public bool BannerRepeatEnabled;
        public float BannerRepeatDelay;

        public bool ShowInterstitialOnStart;
        public bool InterstitialRepeatEnabled;
        public float InterstitialRepeatStartDelay;
        public float InterstitailRepeatDelay;
        public float InterstitialDelayBetweenShows;

        public int RewardedAward;
        public float RewardedTimeout;

        public AdsNetwork[] Networks;
    }
}
