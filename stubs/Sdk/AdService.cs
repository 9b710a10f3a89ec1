/*
 * Stands in for the mobile ad service (banner, native "clue" ad, interstitial, rewarded video).
 * Its ads are always loaded and a rewarded video always ends watched. It keeps what is on screen
 * and counts the interstitials, so that they can be read back.
 */
using System;

public static class AdService
{
    public static bool BannerShown { get; private set; }
    public static bool ClueShown { get; private set; }
    public static int InterstitialCount { get; private set; }

    public static void ShowBanner() { BannerShown = true; }
    public static void HideBanner() { BannerShown = false; }
    public static void ShowClue() { ClueShown = true; }
    public static void HideClue() { ClueShown = false; }
    public static void ShowInterstitial() { InterstitialCount++; }
    public static bool IsRewardedReady() { return true; }

    // The video plays to its end; onClosed is told whether it was watched.
    public static void ShowRewarded(Action<bool> onClosed) { onClosed(true); }
}
