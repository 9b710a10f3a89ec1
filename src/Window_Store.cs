/*
 * Shop window that shows the gold balance, a rewarded-ad button and like buttons, and enforces a
 * one-hour cooldown once the ad count reaches AppConst.AdMaxCount. Open stores the cooldown start
 * in PlayerPrefs under AdCellTime, as seconds since 1970 by the local clock, and sets m_WaitTime.
 * Update then works out the remaining time each frame, shows it as hh:mm:ss and clears the ad
 * count when the time runs out. Close runs a one-shot callback.
 */
using System;
using UnityEngine;
using UnityEngine.UI;

public class Window_Store : WindowBase
{
	public Text m_Title;
	public Text[] m_Prices;
    public Text[] m_TipNum;
    public GameObject m_WatchAdGo;
    public GameObject m_TapLikeGo;
    public GameObject m_GoogleLikeGo;

    public Text TapWatchText;
    public Text TapLikeText;

    public Text GoogleWatchText;
    public Text GoogleLikeText;

    string[] m_ProductNames;
	public Action m_CloseCallBack;

    float m_LeaveTime;
    /// <summary>
    /// Only ever checked for being above zero; the remaining time is worked out again from the
    /// stored stamp rather than counted down here.
    /// </summary>
    int m_WaitTime;

    public Text m_Gold;
    public GameObject WaitPop;
    public Text m_AdCeiling;
    public Text m_WaitText;
    bool isRun = false;
    public Text m_Preferential;
    public Text m_Unlimited;
    public Text m_InfiniteGold;
    public GameObject BuyBargainObject;

    private int m_NowLanguage = -1;

    private void Update()
    {
        UpdateOneTime();
    }
    private void UpdateOneTime()
    {
        if (GameDataManager.AdCount >= AppConst.AdMaxCount)
        {
            if (m_WaitTime > 0)
            {
                long dateCellTime = (long)(DateTime.Now - new DateTime(1970, 1, 1)).TotalSeconds;
                // long.Parse throws if AdCellTime holds something that is not a number; this class
                // writes only numbers to it.
                long cellTime = long.Parse(PlayerPrefs.GetString("AdCellTime", "0"));
                // Example: with a stamp of 1000 and a current time of 1600, the result is 3600 -
                // 600 = 3000 s, shown as 00:50:00.
                int intervalTime = 60 * 60 - (int)(dateCellTime - cellTime);

                if (intervalTime <= 0)
                {
                    // Once the hour has passed the count is cleared, so this branch is skipped on
                    // later frames.
                    GameDataManager.AdCount = 0;
                }
                else
                {
                    TimeSpan ts = new TimeSpan(0, 0, 0, intervalTime);   //格式为：天.时:分:秒      如ts为12.06:20:45的时间区间
                    if (m_WaitText != null)
                    {
                        m_WaitText.text = string.Format("{0:hh\\:mm\\:ss}", ts);
                    }
                }
            }
        }

    }


    public override void Init(WindowName Name)
    {
        base.Init(Name);
        RefreshGoldCount();
    }

    public override void Open()
    {
        base.Open();

        Debug.Log("GameDataManager.IsAppriseLoading    " + GameDataManager.IsAppriseLoading);
        TapWatchText.text = LanguageManager.Instance.GetText("143");
        TapLikeText.text = LanguageManager.Instance.GetText("138");
        GoogleWatchText.text = LanguageManager.Instance.GetText("143");
        GoogleLikeText.text = LanguageManager.Instance.GetText("138");
        m_Preferential.text = LanguageManager.Instance.GetText("179");
        m_Unlimited.text = LanguageManager.Instance.GetText("178");
        ShowOrHiddenLikeButton();
        RefreshGoldCount();

        if (m_NowLanguage != GameDataManager.Language)
        {
            m_Title.SetText(TextID.Store);
        }
        if (GameDataManager.GetSetttingData("BuyBargain"))
        {
            BuyBargainObject.SetActive(false);
        }
        if (GameDataManager.AdCount >= AppConst.AdMaxCount)
        {
            if (PlayerPrefs.HasKey("AdCellTime"))
            {
                Debug.Log("已有");
                long dateCellTime = (long)(DateTime.Now - new DateTime(1970, 1, 1)).TotalSeconds;
                long cellTime = long.Parse(PlayerPrefs.GetString("AdCellTime", "0"));
                // A stamp of 0 marks a reset, so a fresh hour starts now.
                if (cellTime <= 0)
                {
                    PlayerPrefs.SetString("AdCellTime", dateCellTime.ToString());
                    m_WaitTime = 60 * 60;
                }
                else
                {
                    long intervalTime = dateCellTime - cellTime;
                    // Past the hour, m_WaitTime goes negative: the stamp is reset to 0 and ads are
                    // allowed again.
                    m_WaitTime = 60 * 60 - (int)intervalTime;
                    if (m_WaitTime < 0) {
                        PlayerPrefs.SetString("AdCellTime", "0");
                        GameDataManager.AdCount = 0;
                    }
                }
            }
            else
            {
                // No stamp exists yet, so the cooldown starts now.
                Debug.Log("没有");
                long dateCellTime = (long)(DateTime.Now - new DateTime(1970, 1, 1)).TotalSeconds;

                PlayerPrefs.SetString("AdCellTime", dateCellTime.ToString());
                m_WaitTime = 60 * 60;
            }
        }
        GameDataManager.GamePause(1, true);
    }

    public override void Close()
    {
        base.Close();
        RefreshGoldCount();
        GameDataManager.GamePause(1, true);
        // The callback is cleared after it runs, so each assignment fires at most once.
        if (m_CloseCallBack != null)
        {
            m_CloseCallBack();
            m_CloseCallBack = null;
        }
        Debug.Log("商店检测-----" + gameObject.activeInHierarchy);
    }

    public void RefreshGoldCount()
    {
        // At 1000 gold or more, the number is replaced by the infinite-gold label.
        if (GameDataManager.Gold >= 1000)
        {
            m_InfiniteGold.enabled = true;
            m_Gold.enabled = false;
        }
        else
        {
            m_InfiniteGold.enabled = false;
            m_Gold.enabled = true;
            m_Gold.text = GameDataManager.Gold.ToString();
        }
    }

    public void Btn_WatchAd()
    {
        SoundManager.Instance.PlayEffect(SoundName.effect_button);
        // At the cap the wait popup opens instead; below the cap, if no ad is ready, nothing
        // happens.
        if (GameDataManager.AdCount >= AppConst.AdMaxCount)
        {
            m_AdCeiling.SetText(TextID.NoVideo);
            WaitPop.SetActive(true);
        }
        else
        {
            if (AdManager.Instance.IsRewardAdOk())
            {
                AdManager.Instance.ShowRewardAd((isSucc) =>
                {
                    if (isSucc)
                    {
                        GameDataManager.Gold++;
                        GameDataManager.AdCount++;
                        // Going through WindowManager reaches the store window to refresh its
                        // label, and UIRoot refreshes the shared gold display.
                        WindowManager.Instance.OpenWindow<Window_Store>(WindowName.Window_Store).RefreshGoldCount();
                        UIRoot.Instance.RefreshGold();
                    }
                }, false);
            }
        }
    }

    public void Btn_Like()
    {
        SoundManager.Instance.PlayEffect(SoundName.effect_button);
        Application.OpenURL(AppConst.LikeUrl);
        // Records that the like page was opened.
        GameDataManager.IsAppriseLoading = true;
    }

    public void ShowOrHiddenLikeButton()
    {
        // The like buttons show from mission 4 onward, until IsApprise is set.
        if (GameDataManager.Mission >= 4 && !GameDataManager.IsApprise)
        {
            m_TapLikeGo.SetActive(true);
            m_GoogleLikeGo.SetActive(true);
        }
        else
        {
            m_TapLikeGo.SetActive(false);
            m_GoogleLikeGo.SetActive(false);
        }
    }
}
