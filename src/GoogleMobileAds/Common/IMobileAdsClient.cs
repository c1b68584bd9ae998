using GoogleMobileAds.Api;

namespace GoogleMobileAds.Common
{
    /// <summary>
    /// Client behind the Mobile Ads API. Initialize comes first; the volume, mute and iOS
    /// background pause settings apply to the whole app.
    /// </summary>
    public interface IMobileAdsClient
    {
        /// <summary>
        /// Initializes the Mobile Ads SDK. Call this method early in your
        /// application prior to creating ads, preferably in a loading or introductory
        /// scene.
        /// </summary>
        /// <param name="appId">Google Mobile Ads SDK app ID.
        /// </param>
        void Initialize(string appId);

        /// <summary>
        /// Set the volume.
        /// </summary>
        /// 
        /// <param name="volume">Volume.</param>
        void SetApplicationVolume(float volume);

        /// <summary>
        /// Sets the mute of the application.
        /// </summary>
        void SetApplicationMuted(bool muted);

        /// <summary>
        /// Sets the app pause on background on iOS.
        /// </summary>
        void SetiOSAppPauseOnBackground(bool pause);
    }
}
