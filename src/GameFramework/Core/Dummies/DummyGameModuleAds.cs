using GameFramework.Ads;
using GameFramework.Ads.Networks;

namespace GameFramework.Core.Dummies
{
    /// <summary>
    /// Fills the ads slot until a real module is set; shows nothing.
    /// </summary>
    public class DummyGameModuleAds : IGameAds
    {
        public void ShowInterstitial()
        {
        }

        public void ShowBanner(BannerPosition position = BannerPosition.Default)
        {
        }

        public void HideBanner()
        {
        }

        public void ShowRewarded(RewardedAdsCallback callback)
        {
        }

        public bool IsRewardedReady()
        {
            return false;
        }

        public void SetConsent(bool hasConsent)
        {
        }
    }
}
