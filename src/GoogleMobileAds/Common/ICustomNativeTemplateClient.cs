/*
 * Accessors for a loaded custom native template ad: its template id, its text and image assets by
 * key and their names, plus click and impression reporting.
 */
using System.Collections.Generic;

using UnityEngine;

using GoogleMobileAds.Api;

namespace GoogleMobileAds.Common
{
    public interface ICustomNativeTemplateClient
    {
        string GetTemplateId();

        byte[] GetImageByteArray(string key);

        List<string> GetAvailableAssetNames();

        string GetText(string key);

        void PerformClick(string assetName);

        void RecordImpression();
    }
}
