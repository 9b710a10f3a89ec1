/*
 * Drives the start screen and its mission-select panel, keeping all progress as string flags in
 * GameDataManager settings, keyed by a name plus an index. Open works out again which games may be
 * unlocked from the mission flags and plays any pending medal animations. It then reveals locks,
 * scratch covers and unlock buttons through UnLockGameA or UnLockGameB, followed by CanUnLock. A
 * pointing-finger hint loops over the first game that can be unlocked but has not been;
 * JudgeMissionShake builds it and the waitTime countdown in Update repeats it. The other handlers
 * play the button sound, then open other windows or external pages chosen by platform flags.
 */
using DG.Tweening;
using System;
using UnityEngine;
using UnityEngine.UI;

public class Window_Start : WindowBase
{
    /// <summary>
    /// UnLock, GameContent, MissionScratch, MissionLock, MissionLockBtn and GuideFinger are all
    /// indexed by game index, and the loops run to UnLock.Length, so each array needs at least that
    /// many elements.
    /// </summary>
    public Image[] UnLock;
    public Image[] MissionMedal;
    public Image[] GameContent;
    public RawImage[] MissionScratch;

    public Image[] MissionLock;

    public Image[] MissionLockBtn;
    public Image[] GuideFinger;

    /// <summary>
    /// Sequence for the guide finger; JudgeMissionShake kills it and builds a new one each time, so
    /// only one finger animation plays at once.
    /// </summary>
    protected Sequence m_Tweener;
    public RectTransform[] PeopleRun;
    public RectTransform[] City;
    public RectTransform[] Cloud;

    public Image[] FirstMask;

    public GameObject MissionSelectPanel;
    public GameObject[] StartImage;
    public Image Title;
    public Sprite[] TitleSprites;
    public Image MoreImage;
    public Sprite[] MoreSprites;
    public RectTransform BtnBack;

    public GameObject MoreGamePanel;
    public Text MoreGameText;
    public Text[] OtherGameText;

    public GameObject BtnRerurnBuy;
    public GameObject BtnAddAll;
    public GameObject BtnUnLock;
    public GameObject BtnCleanInfo;

    private int m_MaxMissionIndex = Enum.GetValues(typeof(MissionName)).Length;
    /// <summary>
    /// Medal pop: a medal starts at BeginScale, grows to BigScale in 0.4 s, then shrinks to
    /// TargetScale in 0.2 s.
    /// </summary>
    private Vector3 BeginScale = new Vector3(1.0f, 1.0f, 1.0f);
    private Vector3 BigScale = new Vector3(1.2f, 1.2f, 1.0f);
    private Vector3 TargetScale = new Vector3(0.3f, 0.3f, 1.0f);

    private void Start()
    {
        // Created paused and not auto-killed, so JudgeMissionShake has a sequence to Kill on its
        // first call.
        m_Tweener = DOTween.Sequence().SetAutoKill(false).Pause();
        // The cloud slides linearly to x = -1575 over 15 s, then restarts from its start position,
        // looping forever (-1 loops).
        Cloud[0].DOAnchorPos(new Vector2(-1575, Cloud[0].anchoredPosition.y), 15f).SetEase(Ease.Linear).SetLoops(-1, LoopType.Restart);

        // Each runner crosses to x = 450 in 5 s on an endless loop; PeopleRun needs at least five
        // elements.
        PeopleRun[0].DOAnchorPos(new Vector2(450f, PeopleRun[0].anchoredPosition.y), 5f).SetEase(Ease.Linear).SetLoops(-1, LoopType.Restart);

        // Runners 1 to 4 start 1, 2, 3 and 4 s later, so the five figures are spaced one second
        // apart on the track.
        CoroutineManager.Instance.DelayStart(1f, () =>
        {
            PeopleRun[1].DOAnchorPos(new Vector2(450f, PeopleRun[1].anchoredPosition.y), 5f).SetEase(Ease.Linear).SetLoops(-1, LoopType.Restart);
        });
        CoroutineManager.Instance.DelayStart(2f, () =>
        {
            PeopleRun[2].DOAnchorPos(new Vector2(450f, PeopleRun[2].anchoredPosition.y), 5f).SetEase(Ease.Linear).SetLoops(-1, LoopType.Restart);
        });
        CoroutineManager.Instance.DelayStart(3f, () =>
        {
            PeopleRun[3].DOAnchorPos(new Vector2(450f, PeopleRun[3].anchoredPosition.y), 5f).SetEase(Ease.Linear).SetLoops(-1, LoopType.Restart);
        });
        CoroutineManager.Instance.DelayStart(4f, () =>
        {
            PeopleRun[4].DOAnchorPos(new Vector2(450f, PeopleRun[4].anchoredPosition.y), 5f).SetEase(Ease.Linear).SetLoops(-1, LoopType.Restart);
        });
    }
    /// <summary>
    /// Seconds until the finger hint is replayed; at exactly zero nothing happens, while any
    /// negative value makes Update call JudgeMissionShake.
    /// </summary>
    float waitTime = 0;
    bool isPlay = false;
    public override void Open()
    {
        base.Open();
        SoundManager.Instance.PlayBGM(SoundName.Bgm_Normal);
        SetTitle();
        // While game 0's flag is absent, opening reports level 1 to StartTalkingData; the flag
        // saved next makes game 0 unlockable from then on, so this report runs once per set of
        // saved data.
        if (!GameDataManager.GetSetttingData("CanUnLockGame" + 0))
        {
            StartTalkingData.Instance.SetLevel(1);
        }
        GameDataManager.SaveSetting("CanUnLockGame" + 0, "1");
        // Runs after the flag is saved, so game 0 is included in its reveal loops.
        CanUnLockGame();

        JudgeMissionShake();

        BtnRerurnBuy.SetActive(false);
    }

    public void Btn_DifficultySelect(int Missisonindex)
    {
        SoundManager.Instance.PlayEffect(SoundName.effect_button);

        WindowManager.Instance.OpenWindow<Window_Difficulty>(WindowName.Window_Difficulty).GameDifficulty(Missisonindex);
    }

    private void Update()
    {
        // Counts the hint delay down; once it drops below zero the hint is rebuilt, and
        // JudgeMissionShake sets it back to 13.
        if (waitTime > 0)
        {
            waitTime -= Time.deltaTime;
        }
        if (waitTime < 0)
        {
            JudgeMissionShake();
        }
    }

    #region 选关
    public void Btn_SelectMission()
    {
        SoundManager.Instance.PlayEffect(SoundName.effect_button);
        MissionSelectPanel.SetActive(true);
        // Until mission 0 is unlocked, every FirstMask image is enabled; Btn_GameUnLockMiss
        // disables them again.
        if (!GameDataManager.GetSetttingData("MissionUnLock" + 0))
        {
            for (int i = 0; i < FirstMask.Length; i++)
            {
                FirstMask[i].enabled = true;
            }
        }
        JudgeMissionShake();
    }

    public void Btn_SelectMissionBack()
    {
        // The panel can be closed only once game 0 is unlocked, so a new player stays on it until
        // the first unlock; before that the tap does nothing, not even the sound.
        if (GameDataManager.GetSetttingData("HasUnLockGame" + 0))
        {
            SoundManager.Instance.PlayEffect(SoundName.effect_button);
            MissionSelectPanel.SetActive(false);
        }
    }

    public void Btn_GameUnLockMiss(int Missionindex)
    {

        for (int i = 0; i < FirstMask.Length; i++)
        {
            FirstMask[i].enabled = false;
        }

        GameDataManager.SaveSetting("MissionUnLock" + Missionindex, "1");

        // Three missions per game: mission 7 gives 7 / 3 = 2, so game 2 is marked unlocked and its
        // button made interactive.
        int GameIndex = Missionindex / 3;
        GameDataManager.SaveSetting("HasUnLockGame" + GameIndex, "1");
        UnLock[GameIndex].raycastTarget = true;
        UnLock[GameIndex].GetComponent<Button>().interactable = true;

        GuideFinger[GameIndex].InVisiable();

        // Holds off the next finger hint for about 10 s, counted down in Update.
        waitTime = 10;

        Debug.Log("   解锁游戏  " + GameIndex);
    }

    /// <summary>
    /// Game g becomes unlockable once mission 3g - 2 is unlocked: missions 1, 4, 7, 10, 13, 16 and
    /// 19 map to games 1 to 7.
    /// </summary>
    private void CanUnLockGame()
    {
        if (GameDataManager.GetSetttingData("MissionUnLock" + 1))
        {
            GameDataManager.SaveSetting("CanUnLockGame" + 1, "1");

        }
        if (GameDataManager.GetSetttingData("MissionUnLock" + 4))
        {
            GameDataManager.SaveSetting("CanUnLockGame" + 2, "1");
        }
        if (GameDataManager.GetSetttingData("MissionUnLock" + 7))
        {
            GameDataManager.SaveSetting("CanUnLockGame" + 3, "1");
        }
        if (GameDataManager.GetSetttingData("MissionUnLock" + 10))
        {
            GameDataManager.SaveSetting("CanUnLockGame" + 4, "1");
        }
        if (GameDataManager.GetSetttingData("MissionUnLock" + 13))
        {
            GameDataManager.SaveSetting("CanUnLockGame" + 5, "1");
        }
        if (GameDataManager.GetSetttingData("MissionUnLock" + 16))
        {
            GameDataManager.SaveSetting("CanUnLockGame" + 6, "1");
        }
        if (GameDataManager.GetSetttingData("MissionUnLock" + 19))
        {
            GameDataManager.SaveSetting("CanUnLockGame" + 7, "1");
        }

        // A Medal count above the stored OldMedal means new finishes since the last check. Each
        // finished mission whose medal has not yet animated pops once, and its PlayMedalAnim flag
        // stops a repeat; medals that already animated simply appear.
        if (GameDataManager.OldMedal < GameDataManager.Medal)
        {
            for (int i = 0; i < MissionMedal.Length; i++)
            {
                //播放动画
                if (GameDataManager.GetSetttingData("MissionFinish" + i) && !GameDataManager.GetSetttingData("PlayMedalAnim" + i))
                {
                    GameDataManager.SaveSetting("PlayMedalAnim" + i, "1");
                    MissionMedal[i].rectTransform.localScale = BeginScale;
                    MissionMedal[i].Visiable();
                    DOTween.Sequence().Append(MissionMedal[i].rectTransform.DOScale(BigScale, 0.4f)).Append(MissionMedal[i].rectTransform.DOScale(TargetScale, 0.2f));
                }
                else if (GameDataManager.GetSetttingData("MissionFinish" + i) && GameDataManager.GetSetttingData("PlayMedalAnim" + i))
                {
                    MissionMedal[i].Visiable();
                }
            }

            // OldMedal is synced so the same animations are not replayed. The reveal waits 0.5 s
            // through Invoke, which finds UnLockGameA by its name string, so renaming that method
            // breaks the call.
            GameDataManager.OldMedal = GameDataManager.Medal;
            Invoke("UnLockGameA", 0.5f);
        }
        else
        {
            // No new medals: the already-animated medals are shown, and the unlocked games are
            // revealed at once.
            for (int i = 0; i < MissionMedal.Length; i++)
            {
                if (GameDataManager.GetSetttingData("MissionFinish" + i) && GameDataManager.GetSetttingData("PlayMedalAnim" + i))
                {
                    MissionMedal[i].Visiable();
                }
            }
            UnLockGameB();
        }
    }

    /// <summary>
    /// Same reveal as UnLockGameB, but done through Show and Hide with 0.5 and used after the medal
    /// animations; both end by calling CanUnLock.
    /// </summary>
    private void UnLockGameA()
    {
        for (int i = 0; i < UnLock.Length; i++)
        {
            if (GameDataManager.GetSetttingData("CanUnLockGame" + i))
            {

                GameContent[i].Show();
                MissionLock[i].Hide(false, 0.5f);
                MissionLockBtn[i].InVisiable(false);
            }
        }
        CanUnLock();
    }

    private void UnLockGameB()
    {
        for (int i = 0; i < UnLock.Length; i++)
        {
            if (GameDataManager.GetSetttingData("CanUnLockGame" + i))
            {
                GameContent[i].Visiable();
                MissionLock[i].InVisiable(false);
                MissionLockBtn[i].InVisiable(false);
            }
        }
        CanUnLock();
    }

    /// <summary>
    /// Games that may be unlocked but are not yet get a scratch cover; unlocked games lose the
    /// cover and get an interactive button. The two conditions exclude each other, so the order of
    /// the loops does not change the result.
    /// </summary>
    private void CanUnLock()
    {
        for (int i = 0; i < UnLock.Length; i++)
        {
            if (GameDataManager.GetSetttingData("CanUnLockGame" + i) && !GameDataManager.GetSetttingData("HasUnLockGame" + i))
            {
                MissionScratch[i].SetActive(true);
            }
        }
        for (int i = 0; i < UnLock.Length; i++)
        {
            if (GameDataManager.GetSetttingData("HasUnLockGame" + i))
            {
                MissionScratch[i].SetActive(false);
                UnLock[i].raycastTarget = true;
                UnLock[i].GetComponent<Button>().interactable = true;
            }
        }
    }


    private void JudgeMissionShake()
    {
        // Does nothing while the mission panel is hidden, and waitTime is left as it is.
        if (!MissionSelectPanel.activeInHierarchy)
            return;

        m_Tweener.Kill(false);
        for (int i = 0; i < UnLock.Length; i++)
        {
            // Because of the break, only the first game that is unlockable but not yet unlocked
            // gets the hint.
            if (GameDataManager.GetSetttingData("CanUnLockGame" + i) && !GameDataManager.GetSetttingData("HasUnLockGame" + i))
            {
                GuideFinger[i].Visiable();
                GuideFinger[i].rectTransform.anchoredPosition = new Vector2(-30, -30);
                m_Tweener = DOTween.Sequence();
                // The finger starts at (-30, -30) and moves to four points, one second each, at t
                // = 0, 1, 2 and 3. It then fades out over 0.5 s from t = 4, so the sequence lasts
                // 4.5 s in all.
                m_Tweener.Insert(0, GuideFinger[i].rectTransform.DOAnchorPos(new Vector2(38, 3), 1)).Insert(1, GuideFinger[i].rectTransform.DOAnchorPos(new Vector2(-20, -120), 1)).Insert(2, GuideFinger[i].rectTransform.DOAnchorPos(new Vector2(100, 3), 1)).Insert(3, GuideFinger[i].rectTransform.DOAnchorPos(new Vector2(85, -128), 1)).Insert(4, GuideFinger[i].DOFade(0, 0.5f));
                break;
            }
        }
        m_Tweener.PlayForward();
        // Update replays the hint about 13 s later, leaving a gap of roughly 8.5 s after the 4.5 s
        // sequence ends.
        waitTime = 13;
    }

    public void Btn_Lock()
    {
        SoundManager.Instance.PlayEffect(SoundName.effect_button);
        WindowManager.Instance.OpenWindow<Window_CW>(WindowName.Window_CW).MissionLock();
    }

    /// <summary>
    /// Language codes 1, 2 and 6 each pick their own start image and title sprite, and any other
    /// code uses the same set as 2. Code 1 scales the title to 0.8 and the rest to 0.6; code 6 uses
    /// the second More sprite, as code 2 does.
    /// </summary>
    public void SetTitle()
    {
        for (int i = 0; i < StartImage.Length; i++)
        {
            StartImage[i].SetActive(false);
        }
        switch (GameDataManager.Language)
        {
            case 1:
                StartImage[0].SetActive(true);

                Title.sprite = TitleSprites[0];
                Title.rectTransform.localScale = new Vector3(0.8f, 0.8f, 0.8f);

                MoreImage.sprite = MoreSprites[0];
                break;
            case 2:
                StartImage[1].SetActive(true);

                Title.sprite = TitleSprites[1];
                Title.rectTransform.localScale = new Vector3(0.6f, 0.6f, 1f);

                MoreImage.sprite = MoreSprites[1];
                break;
            case 6:
                StartImage[2].SetActive(true);

                Title.sprite = TitleSprites[2];
                Title.rectTransform.localScale = new Vector3(0.6f, 0.6f, 1f);

                MoreImage.sprite = MoreSprites[1];
                break;
            default:
                StartImage[1].SetActive(true);

                Title.sprite = TitleSprites[1];
                Title.rectTransform.localScale = new Vector3(0.6f, 0.6f, 1f);

                MoreImage.sprite = MoreSprites[1];
                break;
        }
        // Resizes the title's rect to its new sprite; the localScale set above still applies on
        // top of that size.
        Title.SetNativeSize();
    }
    #endregion

    public void Btn_Shop()
    {
        SoundManager.Instance.PlayEffect(SoundName.effect_button);

        WindowManager.Instance.OpenWindow<Window_CW>(WindowName.Window_CW).ShowBuyAllTips();
    }

    public void Btn_Like()
    {
        SoundManager.Instance.PlayEffect(SoundName.effect_button);
        // The distribution flags are checked in order and the first true one picks the page; with
        // none set, AppConst.LikeUrl is used.
        if (GameDataManager.Is3839)
        {
            Application.OpenURL("https://www.3839.com/a/YOUR_APP_ID.htm");
        }
        else if (GameDataManager.IsTapTap)
        {
            Application.OpenURL(AppConst.LikeTapUrl);
        }
        else if (GameDataManager.IsMaoZhua)
        {
            Application.OpenURL("http://www.norvario.example");
        }
        else if (GameDataManager.Is360GameHall)
        {
            Application.OpenURL("http://www.norvario.example");
        }
        else
        {
            Application.OpenURL(AppConst.LikeUrl);
        }
    }

    public void Btn_MoreGame()
    {
        SoundManager.Instance.PlayEffect(SoundName.effect_button);
        // Flagged builds open an external page; all other builds fill the in-game more-games panel
        // with localized texts 221 and 183 to 187 and show it, so OtherGameText needs five
        // elements.
        if (GameDataManager.Is3839)
        {
            Application.OpenURL("https://www.3839.com/cp/YOUR_DEVELOPER_ID.html");
        }
        else if (GameDataManager.IsMaoZhua)
        {
            Application.OpenURL("http://www.norvario.example");
        }
        else if (GameDataManager.Is360GameHall)
        {
            Application.OpenURL("http://www.norvario.example");
        }
        else
        {
            MoreGameText.text = LanguageManager.Instance.GetText("221");
            OtherGameText[0].text = LanguageManager.Instance.GetText("183");
            OtherGameText[1].text = LanguageManager.Instance.GetText("184");
            OtherGameText[2].text = LanguageManager.Instance.GetText("185");
            OtherGameText[3].text = LanguageManager.Instance.GetText("186");
            OtherGameText[4].text = LanguageManager.Instance.GetText("187");

            MoreGamePanel.SetActive(true);
        }
    }

    public void Btn_OtherGame(int index)
    {
        SoundManager.Instance.PlayEffect(SoundName.effect_button);
        // An index from 1 to 5 picks a store page for the current platform flag; any other index,
        // or no matching flag, opens nothing.
        if (GameDataManager.IsIOS)
        {
            if (index == 1)
                Application.OpenURL("https://itunes.apple.com/app/idYOUR_APP_ID_1");
            else if (index == 2)
                Application.OpenURL("https://itunes.apple.com/app/idYOUR_APP_ID_2");
            else if (index == 3)
                Application.OpenURL("https://itunes.apple.com/app/idYOUR_APP_ID_3");
            else if (index == 4)
                Application.OpenURL("https://itunes.apple.com/app/idYOUR_APP_ID_4");
            else if (index == 5)
                Application.OpenURL("https://itunes.apple.com/app/idYOUR_APP_ID_5");
        }
        else if (GameDataManager.IsGoogle)
        {
            if (index == 1)
                Application.OpenURL("https://play.google.com/store/apps/details?id=YOUR_PACKAGE_NAME_1");
            else if (index == 2)
                Application.OpenURL("https://play.google.com/store/apps/details?id=YOUR_PACKAGE_NAME_2");
            else if (index == 3)
                Application.OpenURL("https://play.google.com/store/apps/details?id=YOUR_PACKAGE_NAME_3");
            else if (index == 4)
                Application.OpenURL("https://play.google.com/store/apps/details?id=YOUR_PACKAGE_NAME_4");
            else if (index == 5)
                Application.OpenURL("https://play.google.com/store/apps/details?id=YOUR_PACKAGE_NAME_5");
        }
        else if (GameDataManager.IsTapTap)
        {
            if (index == 1)
                Application.OpenURL("https://www.taptap.com/app/YOUR_APP_ID_1");
            else if (index == 2)
                Application.OpenURL("https://www.taptap.com/app/YOUR_APP_ID_2");
            else if (index == 3)
                Application.OpenURL("https://www.taptap.com/app/YOUR_APP_ID_3");
            else if (index == 4)
                Application.OpenURL("https://www.taptap.com/app/YOUR_APP_ID_4");
            else if (index == 5)
                Application.OpenURL("https://www.taptap.com/app/YOUR_APP_ID_5");
        }
    }

    public void Btn_Company()
    {
        SoundManager.Instance.PlayEffect(SoundName.effect_button);
        if (GameDataManager.IsTapTap)
        {
            Application.OpenURL(AppConst.MoreGameTapUrl);
        }
        else
        {
            Application.OpenURL(AppConst.MoreGameUrl);
        }
    }

    public void Btn_Taptap()
    {
        SoundManager.Instance.PlayEffect(SoundName.effect_button);
        Application.OpenURL("https://www.taptap.com/app/YOUR_APP_ID");
    }

    public void Btn_Weibo()
    {
        SoundManager.Instance.PlayEffect(SoundName.effect_button);
        Application.OpenURL("https://weibo.com/YOUR_ACCOUNT_ID/");
    }

    public void Btn_Setting()
    {
        SoundManager.Instance.PlayEffect(SoundName.effect_button);
        WindowManager.Instance.OpenWindow<Window_Setting>(WindowName.Window_Setting);
    }
    public void Btn_Collect()
    {
        // The collection opens only after game 0 is unlocked; before that the tap is silent.
        if (GameDataManager.GetSetttingData("HasUnLockGame" + 0))
        {
            SoundManager.Instance.PlayEffect(SoundName.effect_button);
            WindowManager.Instance.OpenWindow<Window_Collect>(WindowName.Window_Collect);
        }
    }

    public void Btn_ReturnBuy()
    {
        SoundManager.Instance.PlayEffect(SoundName.effect_button);
        // The callback's result picks the popup; on success BuyAllTips is also saved as set.
        IAPManager.Instance.RestoreTransaction((isSuss, iapItem) =>
            {
                if (isSuss)
                {
                    GameDataManager.SaveSetting("BuyAllTips", "1");
                    WindowManager.Instance.OpenWindow<Window_CW>(WindowName.Window_CW).ShowReturnBuySuccess();
                }
                else
                {
                    WindowManager.Instance.OpenWindow<Window_CW>(WindowName.Window_CW).ShowReturnBuyFailed();
                }
            });
    }

    /// <summary>
    /// Marks missions 0 to 23 finished and missions 1 to 24 unlocked, sets every game unlocked,
    /// Medal to 24 and Mission to 25, then calls Open to rebuild the screen from these flags.
    /// </summary>
    public void Btn_UnLockMission()
    {
        GameDataManager.SaveSetting("MissionUnLock" + 0, "1");
        GameDataManager.Mission = 25;
        for (int i = 0; i < 24; i++)
        {
            GameDataManager.SaveSetting("MissionFinish" + i, "1");
            GameDataManager.SaveSetting("MissionUnLock" + (i + 1), "1");
        }
        for (int i = 1; i < UnLock.Length + 1; i++)
        {
            GameDataManager.SaveSetting("HasUnLockGame" + (i - 1), "1");
            UnLock[i - 1].Visiable(true);
            MissionLock[i - 1].InVisiable(false);
            MissionScratch[i - 1].SetActive(false);
        }
        // If OldMedal is below 24, the Open call below plays the medal animations that have not
        // yet been shown.
        GameDataManager.Medal = 24;
        Open();
    }

    public void Btn_DeleteData()
    {
        // Clears all PlayerPrefs and the three saved files; the screen itself is not refreshed
        // here.
        PlayerPrefs.DeleteAll();
        FileManager.DeleteFile("GameTips");
        FileManager.DeleteFile("Setting");
        FileManager.DeleteFile("Collect");
    }
    public void Btn_Add()
    {

    }

    public void Btn_TestBuy()
    {
        WindowManager.Instance.OpenWindow<Window_Store>(WindowName.Window_Store);
    }
}
