/*
 * Placement choices a caller can request when showing a banner ad.
 */
namespace GameFramework.Ads.Networks
{
    public enum BannerPosition
    {
        Default,
        Top,
        Bottom
    }
}
