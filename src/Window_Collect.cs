/*
 * Drives the collection screen. Init gives each item image a click listener carrying its one-based
 * index, and Open marks the unlocked entries and fills in the counters. A tap opens the unlocked
 * pop-up for an unlocked entry, or the locked pop-up with its hint and progress for a locked one.
 * On the locked pop-up, the hint can be revealed by watching a reward ad, and that choice is saved
 * for each entry. All pop-ups share the IsMovePop flag, so no open or close starts while another
 * scale tween runs, and the horizontal slider moves in pages of 500 units tracked by TurnNumber.
 */
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;
using Object = UnityEngine.Object;

// 成就窗口
// 创建时间:2019/04/02
public class Window_Collect : WindowBase
{
    public Image[] m_BtnItem;
    public GameObject[] m_Collect;
    public Image[] m_UnlockCollect;
    public GameObject LockPop;
    public RectTransform LockPopPanel;

    public Image LookTipBtn;
    public Text LookTipText;
    public Text LookTipText2;
    public Image TipImage;
    public Sprite[] TipSprites;
    public Image TipBox;
    public Text TipText;

    public GameObject UnLockPop;
    public RectTransform UnLockPopPanel;
    public Image UnlockPopImage;
    public Sprite[] UnlockPopSprites;
    public Text UnlockPopNumber;
    public Text UnlockPopText;

    public Text UnLockCollectCount;
    public Text AllCollectCount;
    public Image[] NewImages;

    public RectTransform BackButton;
    public RectTransform HSlider;
    public Image BtnLeft;
    public Image BtnRight;

    /// <summary>
    /// Current slider page. The slider's x position is TurnNumber × -500, so page 1 sits at -500.
    /// </summary>
    private int TurnNumber;
    /// <summary>
    /// Set while any pop-up scale tween runs. Open and close calls return early until the tween's
    /// OnComplete clears it.
    /// </summary>
    private bool IsMovePop;
    /// <summary>
    /// Index of the entry shown in the locked pop-up, read when the reward ad pays out.
    /// </summary>
    private int WhichLook;
    /// <summary>
    /// Blocks the slider buttons until the current 0.1 second move ends.
    /// </summary>
    private bool IsMove;

    public override void Init(WindowName Name)
    {
        base.Init(Name);

        // The loop starts at 1 so each listener gets a one-based index that matches the "Collect"
        // + index keys. Index is copied on each pass so every closure keeps its own value, and a
        // Button is added when the image has none.
        for (int i = 1; i < m_BtnItem.Length + 1; i++)
        {
            int Index = i;
            Button mButton = m_BtnItem[Index - 1].gameObject.GetComponent<Button>();
            if (mButton == null)
                mButton = m_BtnItem[Index - 1].gameObject.AddComponent<Button>();
            mButton.onClick.AddListener(() =>
            {
                Btn_ItemClick(Index);
            });
        }
        LookTipText.text = LanguageManager.Instance.GetText("214");
        LookTipText2.text = LanguageManager.Instance.GetText("207");
        // Code 1 uses sprite 0 with a fixed text size. Code 6 uses sprite 2, and code 2 or any
        // other code uses sprite 1. Every code except 1 lets the tip text shrink to fit.
        switch (GameDataManager.Language)
        {
            case 1:
                TipImage.sprite = TipSprites[0];
                TipText.resizeTextForBestFit = false;
                break;
            case 2:
                TipImage.sprite = TipSprites[1];
                TipText.resizeTextForBestFit = true;
                break;
            case 6:
                TipImage.sprite = TipSprites[2];
                TipText.resizeTextForBestFit = true;
                break;
            default:
                TipImage.sprite = TipSprites[1];
                TipText.resizeTextForBestFit = true;
                break;
        }
        TipImage.SetNativeSize();
    }

    public override void Open()
    {
        base.Open();
        UnlockCollect();
        TurnButton();
    }

    public override void Close()
    {
        base.Close();
    }

    public void Btn_CloseCollect()
    {
        // Calls base.Close directly. The clue ad is shown only when the result window exists and
        // is active and the white-bag flag is off.
        base.Close();
        SoundManager.Instance.PlayEffect(SoundName.effect_button);
        Window_Result mWindow = WindowManager.Instance.GetWindow<Window_Result>(WindowName.Window_Result);
        if (mWindow != null && mWindow.gameObject.activeInHierarchy && !GameDataManager.IsWhiteBag)
            AdManager.Instance.ShowClueAd(false);
    }

    public void UnlockCollect()
    {
        // An entry counts as unlocked when "Collect" + i is set, and its new marker shows until
        // "IsClickCollect" + i is set. Entries are only activated here, never deactivated. The
        // total shown is the array length.
        int mUnlockCount = 0;
        for (int i = 1; i < m_UnlockCollect.Length + 1; i++)
        {
            if (GameDataManager.GetCollectData("Collect" + i, false))
            {
                if (!GameDataManager.GetCollectData("IsClickCollect" + i, false))
                    NewImages[i - 1].Visiable();
                else
                    NewImages[i - 1].InVisiable();
                m_UnlockCollect[i - 1].gameObject.SetActive(true);
                mUnlockCount++;
            }
        }
        AllCollectCount.text = (m_UnlockCollect.Length).ToString();
        UnLockCollectCount.text = (mUnlockCount).ToString();
    }

    public void Btn_ItemClick(int index)
    {
        SoundManager.Instance.PlayEffect(SoundName.effect_button);
        if (GameDataManager.GetCollectData("Collect" + index, false))
        {
            Btn_UnLockClick(index);
        }
        else
        {
            Btn_LockPopOpen();
            SwitchLockPop(index);
        }
    }

    public void Btn_UnLockClick(int index)
    {
        // Marks the entry as seen and hides its marker. It then moves the slider with no tween to
        // page 0 for indices below 12, or to page 1 for indices 12 to 23; index 24 or more leaves
        // the page unchanged.
        Btn_UnLockPopOpen();
        SwitchUnLockPop(index);
        GameDataManager.SaveCollect("IsClickCollect" + index, "1");
        NewImages[index - 1].InVisiable();
        if (index < 12)
        {
            TurnNumber = 0;
            TurnButton();
            HSlider.DOAnchorPos(new Vector2(TurnNumber * -500, 0), 0);
        }
        else if (index < 24)
        {
            TurnNumber = 1;
            TurnButton();
            HSlider.DOAnchorPos(new Vector2(TurnNumber * -500, 0), 0);
        }
    }

    public void Btn_LockPopOpen()
    {
        if (IsMovePop)
            return;
        IsMovePop = true;
        LockPop.SetActive(true);
        // Opens by scaling the panel to 1 over 0.5 seconds with OutBack. The close shrinks it to
        // 0.7 before deactivating it, so an open after a close grows from 0.7.
        LockPopPanel.DOScale(new Vector2(1, 1), 0.5f).SetEase(Ease.OutBack).OnComplete(() =>
        {
            IsMovePop = false;
        });
    }

    public void Btn_LockPopClose()
    {
        if (IsMovePop)
            return;
        IsMovePop = true;
        SoundManager.Instance.PlayEffect(SoundName.effect_button);
        LockPopPanel.DOScale(new Vector2(0.7f, 0.7f), 0.5f).OnComplete(() =>
        {
            IsMovePop = false;
            LockPop.SetActive(false);
        });
    }

    public void Btn_UnLockPopOpen()
    {
        if (IsMovePop)
            return;
        IsMovePop = true;
        SoundManager.Instance.PlayEffect(SoundName.effect_button);
        UnLockPop.SetActive(true);
        // The unlocked pop-up grows to 1.1 rather than 1.
        UnLockPopPanel.DOScale(new Vector2(1.1f, 1.1f), 0.5f).SetEase(Ease.OutBack).OnComplete(() =>
        {
            IsMovePop = false;
        });
    }

    public void Btn_UnLockPopClose()
    {
        if (IsMovePop)
            return;
        IsMovePop = true;
        SoundManager.Instance.PlayEffect(SoundName.effect_button);
        UnLockPopPanel.DOScale(new Vector2(0.7f, 0.7f), 0.5f).OnComplete(() =>
        {
            IsMovePop = false;
            UnLockPop.SetActive(false);
        });
    }

    private void SwitchUnLockPop(int CollectIndex)
    {
        // Text keys are 2000 plus the index, with a suffix. Entry 5 reads "2005_1" for the number,
        // "2005_2" for the text, and sprite index 4.
        UnlockPopNumber.text = LanguageManager.Instance.GetText((2000 + CollectIndex).ToString() + "_1");
        UnlockPopText.text = LanguageManager.Instance.GetText((2000 + CollectIndex).ToString() + "_2");
        UnlockPopImage.sprite = UnlockPopSprites[CollectIndex - 1];
    }

    private void SwitchLockPop(int CollectIndex)
    {
        string mCount;
        string mSlash;
        string mTotal;
        // Entries 6, 11, 15, 22 and 23 append a progress count such as " (3/5)"; every other entry
        // shows only its "_3" hint text. Entry 11 counts how many of the flags Dog0 to Dog6 are
        // set. Entries 22 and 23 both read Medal, against totals of 12 and 24.
        switch (CollectIndex)
        {
            case 6:
                mCount = " (" + GameDataManager.MouseKnock;
                mSlash = "/";
                mTotal = "5)";
                break;
            case 11:
                int mDogCount = 0;
                if (GameDataManager.GetCollectData("Dog0", false))
                    mDogCount++;
                if (GameDataManager.GetCollectData("Dog1", false))
                    mDogCount++;
                if (GameDataManager.GetCollectData("Dog2", false))
                    mDogCount++;
                if (GameDataManager.GetCollectData("Dog3", false))
                    mDogCount++;
                if (GameDataManager.GetCollectData("Dog4", false))
                    mDogCount++;
                if (GameDataManager.GetCollectData("Dog5", false))
                    mDogCount++;
                if (GameDataManager.GetCollectData("Dog6", false))
                    mDogCount++;
                mCount = " (" + mDogCount.ToString();
                mSlash = "/";
                mTotal = "5)";
                break;
            case 15:
                mCount = " (" + GameDataManager.InsectDead;
                mSlash = "/";
                mTotal = "5)";
                break;
            case 22:
                mCount = " (" + GameDataManager.Medal;
                mSlash = "/";
                mTotal = "12)";
                break;
            case 23:
                mCount = " (" + GameDataManager.Medal;
                mSlash = "/";
                mTotal = "24)";
                break;
            default:
                mCount = string.Empty;
                mSlash = string.Empty;
                mTotal = string.Empty;
                break;
        }
        TipText.text = LanguageManager.Instance.GetText((2000 + CollectIndex).ToString() + "_3") + mCount + mSlash + mTotal;
        WhichLook = CollectIndex;
        // The hint box shows straight away once the "LookTipCollect" + index setting is set.
        // Otherwise the button that reveals it is shown instead.
        if (GameDataManager.GetSetttingData("LookTipCollect" + CollectIndex, false))
        {
            LookTipBtn.SetActive(false);
            TipBox.SetActive(true);
        }
        else
        {
            LookTipBtn.SetActive(true);
            TipBox.SetActive(false);
        }
    }

    public void LookTips()
    {
        // Only a successful ad reveals the box and saves the setting for WhichLook, so the hint
        // stays visible on later opens. If no ad is ready, Window_CW shows its not-ready message
        // instead.
        if (AdManager.Instance.IsRewardAdOk())
        {
            AdManager.Instance.ShowRewardAd(new System.Action<bool>((isSucceed) => {
                if (isSucceed)
                {
                    LookTipBtn.SetActive(false);
                    TipBox.SetActive(true);
                    GameDataManager.SaveSetting("LookTipCollect" + WhichLook, "1");
                    StartTalkingData.TalkingDataWatchAd(WhichLook, "成就");
                }
            }), false);
        }
        else
        {
            WindowManager.Instance.OpenWindow<Window_CW>(WindowName.Window_CW).ShowAdNotReady();
        }
    }

    private void TurnButton()
    {
        // Page 0 hides the left button and page 1 hides the right one. Any other value shows both.
        if (TurnNumber == 0)
        {
            BtnLeft.SetActive(false);
            BtnRight.SetActive(true);
        }
        else if (TurnNumber == 1)
        {
            BtnLeft.SetActive(true);
            BtnRight.SetActive(false);
        }
        else
        {
            BtnLeft.SetActive(true);
            BtnRight.SetActive(true);
        }
    }

    public void Btn_SliderLeft()
    {
        // IsMove keeps repeated taps from stacking moves. TurnNumber and the buttons update before
        // the 0.1 second tween starts.
        if (!IsMove)
        {
            SoundManager.Instance.PlayEffect(SoundName.effect_button);
            IsMove = true;
            TurnNumber--;
            TurnButton();
            HSlider.DOAnchorPos(new Vector2(TurnNumber * -500, 0), 0.1f).OnComplete(() => {
                IsMove = false;
            });
        }
    }

    public void Btn_SliderRight()
    {
        if (!IsMove)
        {
            SoundManager.Instance.PlayEffect(SoundName.effect_button);
            IsMove = true;
            TurnNumber++;
            TurnButton();
            HSlider.DOAnchorPos(new Vector2(TurnNumber * -500, 0), 0.1f).OnComplete(() => {
                IsMove = false;
            });
        }
    }
}
