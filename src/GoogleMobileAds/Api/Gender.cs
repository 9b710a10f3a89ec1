using System;
using GoogleMobileAds.Common;

namespace GoogleMobileAds.Api
{
    /// <summary>
    /// The option of gender specifications for an ad request.
    /// </summary>
    public enum Gender
    {
        /// <summary>
        /// Enum value Unknown.
        /// </summary>
        Unknown,

        /// <summary>
        /// Enum value Male.
        /// </summary>
        Male,

        /// <summary>
        /// Enum value Female.
        /// </summary>
        Female
    }
}
