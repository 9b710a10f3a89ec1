/*
 * Lists native ad formats, where a custom template is the only one.
 */
using GoogleMobileAds.Common;

namespace GoogleMobileAds.Api
{
    /// <summary>
    /// Native Ad (ads with customized format and style) types.
    /// </summary>
    public enum NativeAdType
    {
        CustomTemplate,
    }
}
