/*
 * Runs the clue window for the current mission. Open pauses the game, works out a one-based
 * mission ID and lets ShowTyep pick the panel to show, while Close resumes play and clears the
 * view state. Clue data comes from TipManager, and each clue carries comma-separated conditions
 * that are checked through GameDataManager.GetOperation. Unlocked clue IDs are kept in a sorted
 * list that the arrows page through using nowIndex. Paging past the end unlocks the next eligible
 * clue, either directly when BuyAllTips or IsWhiteBag holds, or after a rewarded ad; ShowReward
 * unlocks a clue and rebuilds the panels.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;
using UnityEngine.Events;
using UnityEngine.Advertisements;

public class Window_AlreadyBuyTip : WindowBase
{

    public Image m_TipImage;
    public RectTransform m_TipImageConent;
    public Image m_BtnPreImage;
    public Image m_BtnNextImage;
    public Image m_MaskImage;
    public Text m_titleText;

    /// <summary>
    /// Child panels looked up by name in Awake. tipPanel pages through unlocked clues,
    /// firstBuyPanel offers the first unlock, and noTipPanel is shown when no clue of the mission
    /// has an unmet condition and none is unlocked yet.
    /// </summary>
    private GameObject tipPanel, firstBuyPanel;

    public Text firstBuyPanelYes, firstBuyPanelNo, NoBuyPanelYes,m_firstBuyText;

    private GameObject noTipPanel;  //没有提示可以继续观看的面板

    public Image m_videoImage;

    public GameObject BtnShopFirstPanel, BtnShopNextPanel;

    public Text m_firstBuyGetTip, m_firstBuySkip, m_TipPanelSkip;

    /// <summary>
    /// Sits on m_TipImage; ShowImage sets its ratio from each clue sprite so the picture keeps its
    /// proportions.
    /// </summary>
    private AspectRatioFitter m_AspectRatioFitter;

    /// <summary>
    /// Position of the clue on screen within nowMisAreadyBuyTipIDs. OnBtnNextTouch can push it one
    /// past the end while an unlock is pending, and NowUnlockImage relies on that to land on the
    /// new clue.
    /// </summary>
    private int nowIndex;
    private int infoCount;

    private Vector2 initPos;

    /// <summary>
    /// IDs of unlocked clues for this mission, sorted as text by EnterTip and appended to on each
    /// new unlock.
    /// </summary>
    private List<string> nowMisAreadyBuyTipIDs = new List<string>();

    /// <summary>
    /// One-based mission ID, set in Open and used for every TipManager query.
    /// </summary>
    private int m_MissionId;

    public Window_AlreadyBuyTip()
    {
    }

    /// <summary>
    /// Stores the window's anchored position raised by 50 units and hides all three panels, so that
    /// only the ones ShowTyep activates are visible.
    /// </summary>
    private void Awake()
    {
        RectTransform trans = (RectTransform)transform;
        initPos = trans.anchoredPosition;
        initPos.y += 50;
        tipPanel = transform.Find("TipsPanel").gameObject;
        firstBuyPanel = transform.Find("FirstBuyPanel").gameObject;
        noTipPanel = transform.Find("NoBuyPanel").gameObject;
        tipPanel.SetActive(false);
        firstBuyPanel.SetActive(false);
        noTipPanel.SetActive(false);
        m_AspectRatioFitter = m_TipImage.gameObject.GetComponent<AspectRatioFitter>();
    }

    /// <summary>
    /// Fills the localised button labels once; both skip labels share text key "220".
    /// </summary>
    public override void Init(WindowName Name)
    {
        base.Init(Name);
        firstBuyPanelYes.SetText(TextID.Yes);
        firstBuyPanelNo.SetText(TextID.Cancel);
        NoBuyPanelYes.SetText(TextID.Yes);
        m_firstBuyGetTip.text = LanguageManager.Instance.GetText("213");
        m_firstBuySkip.text = LanguageManager.Instance.GetText("220");
        m_TipPanelSkip.text = LanguageManager.Instance.GetText("220");
    }

    public override void Open()
    {
        base.Open();
        // The shop buttons on both panels are shown only on iOS or Google builds.
        if (GameDataManager.IsIOS || GameDataManager.IsGoogle)
        {
            BtnShopFirstPanel.SetActive(true);
            BtnShopNextPanel.SetActive(true);
        }
        else
        {
            BtnShopFirstPanel.SetActive(false);
            BtnShopNextPanel.SetActive(false);
        }
        // The game is paused for as long as the window is open; Close undoes this with
        // GamePause(1, true).
        GameDataManager.GamePause(0, true);
        // The mission enum is zero-based, so an enum value of 4 gives m_MissionId 5.
        m_MissionId = (int)MissionManager.Instance.m_MissionNow.m_MissionName + 1;
        ShowTyep();
        // While the result window is visible, its clue ad is hidden so it does not overlap this
        // window; Close shows it again.
        Window_Result window_result = WindowManager.Instance.GetWindow<Window_Result>(WindowName.Window_Result);
        if (window_result != null && window_result.gameObject.activeInHierarchy)
        {
            AdManager.Instance.HideClueAd();
        }
    }

    public override void Close()
    {
        base.Close();
        // These resets let the next Open start from an empty list and index 0.
        nowIndex = 0;
        infoCount = 0;
        nowMisAreadyBuyTipIDs.Clear();
        GameDataManager.GamePause(1, true);
        Window_Result window_result = WindowManager.Instance.GetWindow<Window_Result>(WindowName.Window_Result);
        if (window_result != null && window_result.gameObject.activeInHierarchy)
        {
            AdManager.Instance.ShowClueAd(false);
        }
    }

    /// <summary>
    /// 判断当前关卡是否已经有解锁线索
    /// </summary>
    /// <returns></returns>
    private bool IsNowMissionAreadyBuyTip()
    {
        // True as soon as TipManager reports at least one unlocked clue for the mission.
        List<string> tempTipList = TipManager.Instance.GetMissionAreadyBuyTips(m_MissionId);
        return tempTipList.Count > 0 ? true : false;
    }

    /// <summary>
    /// 显示不同的界面
    /// </summary>
    private void ShowTyep()
    {
        // When a clue is already unlocked, the clue pager is shown. Otherwise the window shows the
        // offer panel for the first clue with an unmet condition, or the no-clue panel if there is
        // no such clue.
        if (IsNowMissionAreadyBuyTip())
        {
            tipPanel.SetActive(true);
            firstBuyPanel.SetActive(false);
            noTipPanel.SetActive(false);
            // With BuyAllTips on, ShowReward unlocks one clue and calls ShowTyep again, so this
            // recursion unlocks one clue per level until CheckBuy finds nothing; EnterTip then
            // runs as each level returns.
            if (GameDataManager.GetSetttingData("BuyAllTips", false))
            {
                ShowReward();
            }
            EnterTip();
        }
        else
        {
            // EnterFisrtTip ignores unlock state and only asks whether any clue still has an unmet
            // condition.
            TipsInfo tipInfo = EnterFisrtTip();
            if (tipInfo == null)
            {
                tipPanel.SetActive(false);
                firstBuyPanel.SetActive(false);
                noTipPanel.SetActive(true);
            }
            else
            {
                noTipPanel.SetActive(false);

                // Free unlocks skip the offer panel: ShowReward unlocks and re-lays out, and the
                // pager is forced visible afterwards.
                if (GameDataManager.GetSetttingData("BuyAllTips", false) || GameDataManager.IsWhiteBag)
                {
                    ShowReward();
                    tipPanel.SetActive(true);
                    firstBuyPanel.SetActive(false);
                }
                else
                {
                    tipPanel.SetActive(false);
                    firstBuyPanel.SetActive(true);
                    // Key "164" is used only when IsApprise is false, the zero-based mission value
                    // is at least 5, and the build is none of Google, iOS or TapTap; otherwise
                    // "163". For example, value 5 (mission ID 6) on another build gives "164".
                    if (!GameDataManager.IsApprise && (int)MissionManager.Instance.m_MissionNow.m_MissionName >= 5 &&
                        !GameDataManager.IsGoogle && !GameDataManager.IsIOS && !GameDataManager.IsTapTap)
                    {
                        m_firstBuyText.text = LanguageManager.Instance.GetText("164");
                    }
                    else
                    {
                        m_firstBuyText.text = LanguageManager.Instance.GetText("163");
                    }
                }
            }
        }


    }

    /// <summary>
    /// 进入有线索提示界面，如果有已经解锁的线索就显示，没有就显示解锁线索按钮，如果有未解锁线索也显示解锁线索按钮
    /// </summary>
    private void EnterTip()
    {
        // Builds the pager from scratch, so it can be re-run after each unlock without leftover
        // button state.
        m_videoImage.SetActive(false);
        infoCount = 0;
        nowMisAreadyBuyTipIDs.Clear();
        nowMisAreadyBuyTipIDs = TipManager.Instance.GetMissionAreadyBuyTips(m_MissionId);
        //把listID按从小到大排下//
        for (int i = 1; i < nowMisAreadyBuyTipIDs.Count; i++)
        {
            for (int j = 0; j < i; j++)
            {
                if (string.Compare(nowMisAreadyBuyTipIDs[i], nowMisAreadyBuyTipIDs[j]) < 0)
                {
                    string temp = nowMisAreadyBuyTipIDs[j];
                    nowMisAreadyBuyTipIDs[j] = nowMisAreadyBuyTipIDs[i];
                    nowMisAreadyBuyTipIDs[i] = temp;
                }
            }
        }
        if (nowMisAreadyBuyTipIDs.Count > 0)
        {
            // With a single clue there is nothing to page through. Next (together with the video
            // icon) appears only when CheckBuy has another clue to unlock.
            if (nowMisAreadyBuyTipIDs.Count == 1)
            {
                m_BtnPreImage.gameObject.SetActive(false);
                m_BtnNextImage.gameObject.SetActive(false);
                m_videoImage.SetActive(false);
                ShowLastImage();
                // The two branches differ only when CheckBuy finds nothing; in that case the offer
                // panel is hidden as well.
                if (IsCheckOk(nowMisAreadyBuyTipIDs[0]))
                {
                    TipsInfo tipInfo = CheckBuy();
                    if (tipInfo != null)
                    {
                        m_BtnNextImage.SetActive(true);
                        m_videoImage.SetActive(true);
                    }
                    else
                    {
                        m_BtnPreImage.gameObject.SetActive(false);
                        m_BtnNextImage.gameObject.SetActive(false);
                        firstBuyPanel.SetActive(false);
                    }
                }
                else
                {
                    TipsInfo tipInfo = CheckBuy();
                    if (tipInfo != null)
                    {
                        m_BtnNextImage.SetActive(true);
                        m_videoImage.SetActive(true);
                    }
                }
            }
            else
            {
                m_BtnPreImage.gameObject.SetActive(false);
                m_videoImage.SetActive(false);
                int nowTipIDIndex = -1;
                //先去找未满足条件的
                for (int i = 0; i < nowMisAreadyBuyTipIDs.Count; i++)
                {
                    string nowTempTipId = nowMisAreadyBuyTipIDs[i];
                    if (!IsCheckOk(nowTempTipId))
                    {
                        ShowImageById(nowTempTipId);
                        nowTipIDIndex = i;
                        break;
                    }
                }
                if (nowTipIDIndex > -1)
                {
                    // If the unmet clue is the last one, next and video appear only when a further
                    // clue can be unlocked, and ShowLastImage re-shows that same clue and sets the
                    // mask.
                    if (nowTipIDIndex + 1 == nowMisAreadyBuyTipIDs.Count)
                    {
                        m_videoImage.SetActive(false);
                        m_BtnNextImage.gameObject.SetActive(false);
                        TipsInfo tipInfo = CheckBuy();
                        if (tipInfo != null)
                        {
                            m_videoImage.SetActive(true);
                            m_BtnNextImage.gameObject.SetActive(true);
                        }
                        if (nowMisAreadyBuyTipIDs.Count == 1)
                        {
                            m_BtnPreImage.gameObject.SetActive(false);
                        }
                        else
                        {
                            m_BtnPreImage.gameObject.SetActive(true);
                        }
                        ShowLastImage();
                    }
                    else
                    {
                        // Prev is hidden only on the first entry; next stays visible because
                        // further unlocked clues follow.
                        if (nowTipIDIndex == 0)
                        {
                            m_BtnPreImage.gameObject.SetActive(false);
                            if (nowTipIDIndex + 1 == nowMisAreadyBuyTipIDs.Count)
                            {
                                TipsInfo tipInfo = CheckBuy();
                                if (tipInfo != null)
                                {
                                    m_videoImage.SetActive(true);
                                    m_BtnNextImage.gameObject.SetActive(true);
                                }
                                else
                                {
                                    m_BtnNextImage.gameObject.SetActive(false);
                                    firstBuyPanel.SetActive(false);
                                }
                            }
                        }
                        else
                        {
                            m_BtnPreImage.gameObject.SetActive(true);
                        }
                        m_BtnNextImage.gameObject.SetActive(true);
                    }
                }
                else
                {
                    // Every unlocked clue has its conditions met, so the pager shows the newest
                    // one. Next survives only while CheckBuy still finds a clue, since pressing it
                    // past the end is what unlocks.
                    ShowLastImage();
                    m_BtnPreImage.gameObject.SetActive(true);
                    TipsInfo tipInfo = CheckBuy();
                    m_BtnNextImage.gameObject.SetActive(true);
                    if (tipInfo != null)
                    {
                        m_videoImage.SetActive(true);
                        m_BtnNextImage.gameObject.SetActive(true);
                    }
                    else
                    {
                        m_BtnNextImage.gameObject.SetActive(false);
                        firstBuyPanel.SetActive(false);
                    }
                }
            }
            RefreshToalGold();
        }
        else
        {
            // An empty list leaves nothing to show, so the window closes itself.
            Close();
        }

    }

    private bool isShowLast(int index)
    {
        if (index + 1 == nowMisAreadyBuyTipIDs.Count)
        {
            return true;
        }
        return false;
    }

    /// <summary>
    /// 刷新显示最后一张解锁的图片
    /// </summary>
    public void ShowLastImage()
    {
        // Points nowIndex at the newest entry; with an empty list it becomes -1 and ShowImage does
        // nothing.
        nowIndex = nowMisAreadyBuyTipIDs.Count - 1;
        ShowImage(nowIndex);
        Color maskColor = m_MaskImage.color;
        // Sets the mask alpha to 100/255, about 0.39.
        maskColor.a = 100f / 255f;
        m_MaskImage.color = maskColor;
    }

    /// <summary>
    /// 新解锁了线索，刷新下面的界面
    /// </summary>
    /// <param name="ID"></param>
    public void NowUnlockImage(string ID)
    {
        // nowIndex is not moved here. After OnBtnNextTouch has stepped to the old Count, the added
        // ID sits exactly at nowIndex, so the new clue is displayed.
        nowMisAreadyBuyTipIDs.Add(ID);
        ShowImage(nowIndex);
        if (nowMisAreadyBuyTipIDs.Count > 0)
        {
            m_BtnPreImage.gameObject.SetActive(true);
        }
    }

    /// <summary>
    /// 通过index显示线索图片内容
    /// </summary>
    /// <param name="index"></param>
    private void ShowImage(int index)
    {
        // Out-of-range or negative indexes are ignored, so callers may pass -1 or Count without a
        // check.
        if (nowMisAreadyBuyTipIDs.Count > 0 && index > -1 && index < nowMisAreadyBuyTipIDs.Count)
        {
            string tipID = nowMisAreadyBuyTipIDs[index];
            TipsInfo tipInfo = TipManager.Instance.GetTipInfoByID(tipID);
            m_titleText.text = LanguageManager.Instance.GetText(tipInfo.TipLanguage);
            Sprite leadSprite = AssetBundleManager.Instance.LoadAsset<Sprite>(AssetBundleNames.textures, tipInfo.PicName);
            m_TipImage.sprite = leadSprite;
            // The fitter ratio is width over height; an 800×600 sprite gives about 1.33.
            m_AspectRatioFitter.aspectRatio = leadSprite.textureRect.width / leadSprite.textureRect.height;
        }
        else
        {
        }
    }

    /// <summary>
    /// 通过TipID显示线索图片
    /// </summary>
    /// <param name="id"></param>
    private void ShowImageById(string id)
    {
        // The first matching ID wins, and nowIndex is left unchanged when the ID is not in the
        // list.
        for (int i = 0; i < nowMisAreadyBuyTipIDs.Count; i++)
        {
            if (nowMisAreadyBuyTipIDs[i].Equals(id))
            {
                ShowImage(i);
                nowIndex = i;
                break;
            }
        }
    }

    /// <summary>
    /// 点击线索切换,左
    /// </summary>
    public void OnBtnPreTouch()
    {
        // Prev never triggers an unlock. It hides the video icon, since that icon is only shown on
        // the last clue when an unlock is possible.
        nowIndex--;
        if (nowIndex >= 0)
        {
            m_BtnNextImage.gameObject.SetActive(true);
            ShowImage(nowIndex);
            if (nowIndex == 0)
            {
                m_BtnPreImage.gameObject.SetActive(false);
            }
            m_videoImage.SetActive(false);
        }
    }

    /// <summary>
    /// 点击线索切换,右
    /// </summary>
    public void OnBtnNextTouch()
    {
        // Inside the list this only shows the clue, and on the last one it asks CheckBuy whether
        // next and video stay visible. Once nowIndex equals Count, it tries to unlock CheckBuy's
        // clue instead.
        nowIndex++;
        if (nowMisAreadyBuyTipIDs.Count > 1)
        {
            m_BtnPreImage.gameObject.SetActive(true);
        }
        bool isHave = false;
        if (nowIndex < nowMisAreadyBuyTipIDs.Count)
        {
            ShowImage(nowIndex);
            isHave = true;
        }
        if (isHave)
        {
            if (nowIndex + 1 >= nowMisAreadyBuyTipIDs.Count)
            {
                TipsInfo tipInfo = CheckBuy();
                if (tipInfo != null)
                {
                    m_videoImage.SetActive(true);
                    m_BtnNextImage.SetActive(true);
                }
                else
                {
                    m_BtnNextImage.SetActive(false);
                }
            }
            else
            {
                Debug.Log("===========OnBtnNextTouch===========1");
            }
        }
        else
        {
            TipsInfo canBuy = CheckBuy();
            if (canBuy != null)
            {
                // Free unlock. For 3 clues with nowIndex 2, pressing next gives nowIndex 3; after
                // the unlock Count is 4, so ShowImage(3) shows the new clue.
                if (GameDataManager.GetSetttingData("BuyAllTips", false) || GameDataManager.IsWhiteBag)
                {
                    SaveTipData(canBuy.ID);
                    NowUnlockImage(canBuy.ID);
                    RefreshToalGold();
                    TipsInfo tempTip = CheckBuy();
                    if (tempTip != null)
                    {
                        m_BtnNextImage.gameObject.SetActive(true);
                    }
                    else
                    {
                        m_BtnNextImage.SetActive(false);
                    }
                }
                else
                {
                    // The unlock happens in the ad callback, so nowIndex stays one past the end
                    // until the ad reports back.
                    AdManager.Instance.ShowRewardAd((isSucceed) => {

                        // Unless the ad succeeded and the ad state still reports ready, nowIndex
                        // steps back to the last real entry and nothing unlocks.
                        if (!isSucceed || !AdManager.Instance.IsRewardAdOk())
                            nowIndex--;//没有解锁，停在最后一张
                        if (AdManager.Instance.IsRewardAdOk())
                        {
                            if (isSucceed)
                            {
                                SaveTipData(canBuy.ID);
                                NowUnlockImage(canBuy.ID);
                                RefreshToalGold();
                                Debug.Log("看广告成功 " + isSucceed);
                                // The analytics event gets the one-based mission number, matching
                                // m_MissionId.
                                StartTalkingData.TalkingDataWatchAd((int)MissionManager.Instance.m_MissionNow.m_MissionName + 1);
                                TipsInfo tempTip = CheckBuy();
                                if (tempTip != null)
                                {
                                    m_BtnNextImage.gameObject.SetActive(true);
                                }
                                else
                                {
                                    m_BtnNextImage.SetActive(false);
                                }
                            }
                        }
                        else
                        {
                            // When the ad reports not ready, a top message with key "107" is
                            // shown.
                            UIRoot.Instance.ShowTop("107");
                        }

                    }, false);
                }
            }
            else
            {
                // Nothing is left to unlock, so the step is undone and the view stays on the last
                // clue with only prev visible.
                nowIndex--;
                m_BtnNextImage.gameObject.SetActive(false);
                firstBuyPanel.SetActive(false);
                m_BtnPreImage.gameObject.SetActive(true);
            }
        }
    }

    /// <summary>
    /// 检查是否已经有可解锁的线索
    /// </summary>
    /// <returns></returns>
    private TipsInfo CheckBuy()
    {
        // Scans the mission's clues in TipManager order and returns the first one that has an
        // unmet condition and is not yet unlocked. Returns null when the list is null or no clue
        // qualifies; callers treat non-null as "another unlock is possible".
        TipsInfo tipInfo = null;

        List<TipsInfo> tempTipList = TipManager.Instance.GetNowMissionAllTipsInfo(m_MissionId);

        if (tempTipList != null)
        {
            for (int i = 0; i < tempTipList.Count; i++)
            {
                if (IsCanBuy(tempTipList[i].ID) && !TipManager.Instance.IsUnLock(tempTipList[i].ID))
                {
                    tipInfo = tempTipList[i];
                    break;
                }
            }
        }
        return tipInfo;
    }

    /// <summary>
    /// 判断线索解锁条件是否已达成
    /// </summary>
    /// <param name="id"></param>
    /// <returns></returns>
    private bool IsCheckOk(string id)
    {
        // True only when every comma-separated condition passes GetOperation; all conditions are
        // evaluated, and the result is always the negation of IsCanBuy.
        TipsInfo tipInfo = TipManager.Instance.GetTipInfoByID(id);
        string[] conditions = tipInfo.Condition.Split(',');
        bool isOk = true;
        for (int i = 0; i < conditions.Length; i++)
        {
            if (!GameDataManager.GetOperation(conditions[i]))
            {
                isOk = false;
            }
        }
        return isOk;
    }

    /// <summary>
    /// 检查解锁线索的解锁条件是否尚未全部达成
    /// </summary>
    /// <param name="ID"></param>
    /// <returns></returns>
    private bool IsCanBuy(string ID)
    {
        // Returns true as soon as one condition fails GetOperation, and false once all pass. For
        // conditions "a,b" where b fails, the result is true.
        bool isCanBuy = true;
        TipsInfo tipInfo = TipManager.Instance.GetTipInfoByID(ID);
        string[] conditions = tipInfo.Condition.Split(',');
        bool isBreak = false;
        for (int i = 0; i < conditions.Length; i++)
        {
            if (!GameDataManager.GetOperation(conditions[i]))
            {
                isBreak = true;
                break;
            }
        }
        if (!isBreak)
        {
            isCanBuy = false;
        }
        return isCanBuy;
    }

    /// <summary>
    /// 保持解锁线索
    /// </summary>
    /// <param name="ID"></param>
    private void SaveTipData(string ID)
    {
        TipManager.AddUnLockTip(ID);
    }

    private void RefreshToalGold()
    {
    }

    /// <summary>
    /// Opens the store first, then closes this window, which also resumes the game through Close.
    /// </summary>
    public void Btn_GoStore()
    {
        WindowManager.Instance.OpenWindow<Window_Store>(WindowName.Window_Store);
        Close();
    }

    public void Btn_FirstPanelClose()
    {
        Close();
    }

    public void Btn_FirstPanelBuyTip()
    {
    }

    /// <summary>
    /// 刚进入这个关卡，找到应该显示的线索
    /// </summary>
    private TipsInfo EnterFisrtTip()
    {
        // Same scan as CheckBuy but without the unlock test, so an already unlocked clue with an
        // unmet condition can be returned.
        TipsInfo tipInfo = null;
        List<TipsInfo> tempTipList = TipManager.Instance.GetNowMissionAllTipsInfo(m_MissionId);
        if (tempTipList != null)
        {
            for (int i = 0; i < tempTipList.Count; i++)
            {
                if (IsCanBuy(tempTipList[i].ID))
                {
                    tipInfo = tempTipList[i];
                    break;
                }
            }
        }
        return tipInfo;
    }

    public void OnBtnBuyPuzzles()
    {
        TipsInfo tipInfo = EnterFisrtTip();
        if (tipInfo != null)
        {
        }
    }

    /// <summary>
    /// Static shortcuts that route through WindowManager under this window's fixed name.
    /// </summary>
    public static Window_AlreadyBuyTip OpenWindow()
    {
        return WindowManager.Instance.OpenWindow<Window_AlreadyBuyTip>(WindowName.Window_AlreadyBuyTip);
    }

    public static Window_AlreadyBuyTip GetWindow()
    {
        return WindowManager.Instance.GetWindow<Window_AlreadyBuyTip>(WindowName.Window_AlreadyBuyTip);
    }

    public void OnClickYesButton()
    {
        // Free unlocks bypass the ad. Otherwise the ad must be ready before it is shown, or the
        // shared Window_CW reports that it is not ready.
        if (GameDataManager.GetSetttingData("BuyAllTips", false) || GameDataManager.IsWhiteBag)
        {
            ShowReward();
        }
        else
        {
            if (AdManager.Instance.IsRewardAdOk())
            {
                AdManager.Instance.ShowRewardAd((isSucceed) => {
                    // Only a successful ad grants the clue; a failed one leaves the panels as they
                    // are.
                    if (isSucceed)
                    {
                        ShowReward();
                        StartTalkingData.TalkingDataWatchAd((int)MissionManager.Instance.m_MissionNow.m_MissionName + 1);
                    }
                }, false);
            }
            else
            {
                WindowManager.Instance.OpenWindow<Window_CW>(WindowName.Window_CW).ShowAdNotReady();
            }
        }
    }

    public void ShowReward()
    {
        // Does nothing when CheckBuy finds no clue. Otherwise it saves and appends the clue, then
        // calls ShowTyep to rebuild the panels for the new unlock state.
        TipsInfo tipInfo = CheckBuy();
        if (tipInfo != null)
        {
            SaveTipData(tipInfo.ID);
            NowUnlockImage(tipInfo.ID);
            ShowTyep();
        }
    }

    public void OnClickNoButton()
    {
        Btn_CloseWindow();
    }

    public void Btn_Shop()
    {
        // Window_CW shows the purchase offer until the BuyAllTips setting is set, and the success
        // message after that.
        if (!GameDataManager.GetSetttingData("BuyAllTips", false))
        {
            WindowManager.Instance.OpenWindow<Window_CW>(WindowName.Window_CW).ShowBuyAllTips();
        }
        else
        {
            WindowManager.Instance.OpenWindow<Window_CW>(WindowName.Window_CW).ShowBuyAllTipsSucc();
        }
    }

    public void Btn_SkipMission()
    {
        // Plays the button sound before handing mission skipping to Window_CW.
        SoundManager.Instance.PlayEffect(SoundName.effect_button);
        WindowManager.Instance.OpenWindow<Window_CW>(WindowName.Window_CW).SkipMission();
    }

}
