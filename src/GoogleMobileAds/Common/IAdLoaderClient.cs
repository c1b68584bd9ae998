/*
 * Client contract that loads an ad for a request and reports either failure or a loaded custom
 * native template ad through events.
 */
using System;

using GoogleMobileAds.Api;

namespace GoogleMobileAds.Common
{
#pragma warning disable 0067 // The event is never used
    public interface IAdLoaderClient
    {
        event EventHandler<AdFailedToLoadEventArgs> OnAdFailedToLoad;

        event EventHandler<CustomNativeEventArgs> OnCustomNativeTemplateAdLoaded;

        void LoadAd(AdRequest request);
    }
#pragma warning restore 0067
}
