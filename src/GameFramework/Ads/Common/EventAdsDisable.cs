namespace GameFramework.Ads.Common
{
    /// <summary>
    /// Switches off interstitials and the banner.
    /// </summary>
    public struct EventAdsDisable : IGameEvent
    {
    }
}
