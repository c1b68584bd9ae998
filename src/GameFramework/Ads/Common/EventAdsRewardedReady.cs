namespace GameFramework.Ads.Common
{
    /// <summary>
    /// Sent once a rewarded video can be shown.
    /// </summary>
    public struct EventAdsRewardedReady : IGameEvent
    {
    }
}
