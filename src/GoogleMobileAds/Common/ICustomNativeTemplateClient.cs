using System.Collections.Generic;
using UnityEngine;

namespace GoogleMobileAds.Common
{
    /// <summary>
    /// This class acts as the public interface between
    /// ICustomNativeTemplateClient implementation
    /// and the managed CustomNativeTemplateAd wrapper.
    /// </summary>
    public interface ICustomNativeTemplateClient
    {
        /// <summary>
        /// Return the template id.
        /// </summary>
        string GetTemplateId();

        /// <summary>
        /// Gets the image associated with the specified key.
        /// </summary>
        /// <param name="key">Image key.</param>
        byte[] GetImageByteArray(string key);

        /// <summary>
        /// Gets a list of all available asset names
        /// </summary>
        List<string> GetAvailableAssetNames();

        /// <summary>
        /// Gets the text for the specified key.
        /// </summary>
        /// <param name="key">Text key</param>
        string GetText(string key);

        /// <summary>
        /// Performs the click for the specified assetName.
        /// </summary>
        void PerformClick(string assetName);

        /// <summary>
        /// Records a manual impression for the ad.
        /// </summary>
        void RecordImpression();
    }
}
