using GameFramework.Ads.Networks;

namespace GameFramework.Ads
{
    /// <summary>
    /// Called on when rewarded finish
    /// </summary>
    public delegate void RewardedAdsCallback(bool success, int value);

    /// <summary>
    /// Rewarded results arrive only through the callback. GameModeBlocks acts on them only when
    /// success is true.
    /// </summary>
    public interface IGameAds
    {
        /// <summary>
        /// Show interstitial ads
        /// </summary>
        void ShowInterstitial();

        /// <summary>
        /// Show banner by position
        /// </summary>
        /// <param name="position">Banner Default Position</param>
        void ShowBanner(BannerPosition position = BannerPosition.Default);

        /// <summary>
        /// Hides banner
        /// </summary>
        void HideBanner();

        /// <summary>
        /// Show rewarded with callback
        /// </summary>
        void ShowRewarded(RewardedAdsCallback callback);

        /// <summary>
        /// Returns true if rewarded ads is loaded
        /// </summary>
        bool IsRewardedReady();

        /// <summary>
        /// Takes a plain bool, with no counterpart to AdsConsent.Request.
        /// </summary>
        void SetConsent(bool hasConsent);
    }
}
