using System;

namespace GameFramework.Ads
{
    /// <summary>
    /// The player's ads consent, and whether ads were switched off.
    /// </summary>
    [Serializable]
    public class DataSessionAds : DataSession
    {
        public AdsConsent Consent;
        public bool Disabled;
    }
}
