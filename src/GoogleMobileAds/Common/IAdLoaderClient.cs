/*
 * Sets the contract for a platform ad loader: a caller starts a request with LoadAd, and the
 * outcome comes back through one of two events.
 */
using System;
using GoogleMobileAds.Api;

namespace GoogleMobileAds.Common
{
    /// <summary>
    /// This class acts as the public interface between IAdLoaderClient implementation
    /// and the managed AdLoader builder.
    /// </summary>
    public interface IAdLoaderClient
    {
        /// <summary>
        /// Gets called when an ad request failed
        /// </summary>
        event EventHandler<AdFailedToLoadEventArgs> OnAdFailedToLoad;

        /// <summary>
        /// Raised when a request succeeds, carrying the loaded custom template ad.
        /// </summary>
        event EventHandler<CustomNativeEventArgs>
            OnCustomNativeTemplateAdLoaded;

        /// <summary>
        /// Requests an ad.
        /// </summary>
        /// <param name="request">The ad request.</param>
        void LoadAd(AdRequest request);
    }
}
