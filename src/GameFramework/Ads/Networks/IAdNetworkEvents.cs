/*
 * Callbacks for rewarded, banner and interstitial outcomes, plus a GetHandle method that returns a
 * GameObject.
 */
using UnityEngine;

namespace GameFramework.Ads.Networks
{
    public interface IAdNetworkEvents
    {
        void OnRewardedComplete();
        void OnRewardedCanceled();
        void OnRewardedClose();
        void OnBannerShown();
        void OnBannerHidden();
        void OnInterstitailClose();
        GameObject GetHandle();
    }
}
