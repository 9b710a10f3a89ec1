/*
 * The game's ads over the ad service: the banner during missions, the "clue" ad on the result and
 * pause screens, an interstitial when a mission starts (at most once every AppConst.NormalAdCd
 * seconds) and the rewarded video, whose callback says whether it was watched.
 */
using System;
using UnityEngine;

public class AdManager
{
    public static readonly AdManager Instance = new AdManager();

    private float m_InterstitialTime;

    public void ShowInterstitialAd_WaitTime(bool flag)
    {
        if (Time.time - m_InterstitialTime < AppConst.NormalAdCd)
            return;
        m_InterstitialTime = Time.time;
        AdService.ShowInterstitial();
    }

    public void ShowBannerAd(bool flag = true)
    {
        AdService.ShowBanner();
    }

    public void HideBannerAd()
    {
        AdService.HideBanner();
    }

    public void ShowClueAd(bool flag = true)
    {
        AdService.ShowClue();
    }

    public void HideClueAd()
    {
        AdService.HideClue();
    }

    public bool IsRewardAdOk()
    {
        return AdService.IsRewardedReady();
    }

    public void ShowRewardAd(Action<bool> callback, bool flag = true)
    {
        AdService.ShowRewarded(callback);
    }
}
