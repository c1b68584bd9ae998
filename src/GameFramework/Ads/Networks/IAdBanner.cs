/*
 * Contract for an ad network that shows and hides banners and reports whether a banner is ready.
 */
namespace GameFramework.Ads.Networks
{
    public interface IAdBanner
    {
        void ShowBanner(BannerPosition position);

        void HideBanner();

        bool IsReadyBanner { get; }
    }
}
