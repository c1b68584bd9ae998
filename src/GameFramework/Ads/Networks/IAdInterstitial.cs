/*
 * Contract for an ad network that shows interstitials and reports whether one is ready.
 */
namespace GameFramework.Ads.Networks
{
    public interface IAdInterstitial
    {
        void ShowInterstitial();

        bool IsReadyInterstitial { get; }
    }
}
