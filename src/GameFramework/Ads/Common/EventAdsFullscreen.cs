namespace GameFramework.Ads.Common
{
    /// <summary>
    /// Sent when a fullscreen ad is shown and again when it closes.
    /// </summary>
    public struct EventAdsFullscreen : IGameEvent
    {
        public enum Type
        {
            Interstitial,
            Rewarded
        }

        public bool Shown;
        public Type AdType;

        public EventAdsFullscreen(bool shown, Type type)
        {
            Shown = shown;
            AdType = type;
        }
    }
}
