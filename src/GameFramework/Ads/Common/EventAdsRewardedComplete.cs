namespace GameFramework.Ads.Common
{
    /// <summary>
    /// Sent when a rewarded video was watched to the end, with the award it gives.
    /// </summary>
    public struct EventAdsRewardedComplete : IGameEvent
    {
        public int Award;

        public EventAdsRewardedComplete(int award)
        {
            Award = award;
        }
    }
}
