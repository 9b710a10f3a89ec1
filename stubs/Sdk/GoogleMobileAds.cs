/*
 * Stands in for the Google Mobile Ads types that the game's loose plugin files name but that are
 * not among them: the ad request and the two event-argument types. Nothing uses their members.
 */
using System;

namespace GoogleMobileAds.Api
{
    public class AdRequest
    {
    }

    public class AdFailedToLoadEventArgs : EventArgs
    {
    }

    public class CustomNativeEventArgs : EventArgs
    {
    }
}
