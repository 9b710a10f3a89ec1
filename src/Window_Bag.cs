/*
 * Runs the in-game bag panel. GetItem brings items in by taking a BagItem from a pool or creating
 * one under the scroll content, and can fly a copy from the pointer to the slot before the slot
 * becomes clickable. SelectItem decides what a tap on an item does: with nothing selected it opens
 * a bag pop-up or the big icon, and with an item already selected it deselects, combines the pair
 * through m_CombiInfos, or moves the selection. Removed items go back to m_ItemPool instead of
 * being destroyed, and m_SelectedItem is state that CloseBig, RemoveItem, the combine code and the
 * split button all read or clear. The same window also holds the settings panel, the skip button
 * and the gold display.
 */
using DG.Tweening;
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

// 背包窗口
// 创建时间:2018/12/06
[Serializable]
public class CSInfo
{
    /// <summary>
    /// For a combination, the two part names must match the two items in either order. For a split,
    /// only m_Part1Name is compared with the selected item.
    /// </summary>
    public string m_Part1Name;
    public string m_Part2Name;
    /// <summary>
    /// Names of the items produced by a combination or split. Each is looked up through
    /// GameDataManager.GetItemInfo and added without the floating animation.
    /// </summary>
    public string[] m_CombiName;
    /// <summary>
    /// Copied into the current mission's m_StepNow after the combination or split runs.
    /// </summary>
    public int m_Step;
    /// <summary>
    /// m_Destroy1 removes the item that matched m_Part1Name and m_Destroy2 removes the one that
    /// matched m_Part2Name. Set either to false to keep that item in the bag.
    /// </summary>
    public bool m_Destroy1 = true;
    public bool m_Destroy2 = true;
}

public class Window_Bag : WindowBase
{
    /// <summary>
    /// GetCombiInfo searches this in order and the first entry that matches the pair wins, so a
    /// later duplicate entry is never used.
    /// </summary>
    public CSInfo[] m_CombiInfos;
    public CSInfo[] m_SplitInfos;

    // 大图标
    public Image m_CSBg;
    /// <summary>
    /// Whether this image is enabled serves as the flag that the big icon is showing; SelectItem
    /// tests it.
    /// </summary>
    public Image m_CSIcon;

    //金币
    public Text m_Gold;

    //跳过
    public Text m_SkipText;

    //音效
    public Image m_SoundImage;
    /// <summary>
    /// Index 0 is shown while sound is on and index 1 while it is off, as Btn_Sound sets them.
    /// </summary>
    public Sprite[] m_SoundSprites;

    // 滑动面板
    public RectTransform m_VerticalTrans;

    // 跳过按钮
    public GameObject m_SkipGo;
    /// <summary>
    /// Hidden when the skip is already bought, even though m_SkipGo stays visible.
    /// </summary>
    public GameObject m_SkipBg;

    public GameObject m_BagItemPrefab;
    public GameObject m_FloatingPrefab;

    /// <summary>
    /// Items currently in the bag, in the order they were added. Name lookups stop at the first
    /// match.
    /// </summary>
    private List<BagItem> m_ItemList = new List<BagItem>();
    /// <summary>
    /// Cleared BagItems kept for reuse. AddBagItem pops from here before it creates a new one.
    /// </summary>
    private Stack<BagItem> m_ItemPool = new Stack<BagItem>();
    /// <summary>
    /// A floating image is pushed back here when its move tween completes.
    /// </summary>
    private Stack<Image> m_FloatingPool = new Stack<Image>();

    /// <summary>
    /// The item chosen by an earlier tap, or null. The next tap on another item is read against it
    /// to combine or to move the selection.
    /// </summary>
    public BagItem m_SelectedItem { get; private set; }

    private int m_AdIndex = -1;
    private Sequence m_SettingTweener;

    /// <summary>
    /// Price handed to Window_CW when the skip button is pressed. It is 0 when the skip was already
    /// bought.
    /// </summary>
    private int m_SkipConsume;
    private string m_SkipID;
    private Action m_SkipCallBack;

    #region 设置界面变量
    public GameObject SettingBG;
    public Text[] m_SettingBGText;
    public Image BtnSetting;
    public Image BtnTip;
    public Image TipTextImage;//下方指示的图
    public Sprite[] TipTextSpries;
    public Text TipText;
    public RectTransform BagBg;//背包的百宽
    public RectTransform BagBgContect;//背包ITEM
    public Text m_InfiniteGold;//无限金币
    #endregion

    public override void Init(WindowName Name)
    {
        base.Init(Name);
        RefreshGoldCount();
        // Language code 1 uses sprite 0 and code 6 uses sprite 2. Code 2 and any other code use
        // sprite 1. SetNativeSize then resizes the image to fit the chosen sprite.
        switch (GameDataManager.Language)
        {
            case 1:
                TipTextImage.sprite = TipTextSpries[0];
                break;
            case 2:
                TipTextImage.sprite = TipTextSpries[1];
                break;
            case 6:
                TipTextImage.sprite = TipTextSpries[2];
                break;
            default:
                TipTextImage.sprite = TipTextSpries[1];
                break;
        }
        TipTextImage.SetNativeSize();
    }

    public override void Open()
    {
        base.Open();
        // A screen aspect value of 2 or more gives a 260-high bag background instead of 230.
        if (GameDataManager.ScreenAspect >= 2f)
            BagBg.sizeDelta = new Vector2(640, 260);
        else
            BagBg.sizeDelta = new Vector2(640, 230);
        // The banner is shown only when the ad manager exists and the white-bag flag is off.
        if (AdManager.Instance != null && !GameDataManager.IsWhiteBag)
            AdManager.Instance.ShowBannerAd(false);
        //设置面板预设下
        SettingBG.SetActive(false);
        TipText.SetText(TextID.提示);
        m_SettingBGText[0].text = LanguageManager.Instance.GetText("214");
        m_SettingBGText[1].SetText(TextID.Homepage);
        m_SettingBGText[2].text = LanguageManager.Instance.GetText("215");
        // Each open starts with the tip and setting buttons hidden until BagButtonOn shows them.
        BagButtonOff();
    }

    public override void Close()
    {
        base.Close();
        AdManager.Instance.HideBannerAd();
    }

    /// <summary>
    /// PlayerPrefs is read under SkipID with a default of 0, so any value other than 1 counts as
    /// not bought. In that case the price text shows, for example "X3" for a SkipConsume of 3.
    /// </summary>
    public void ShowSkip(int SkipConsume, string SkipID, Action SkipCallBack)
    {
        m_SkipGo.SetActive(true);
        m_SkipBg.SetActive(true);
        m_SkipID = SkipID;
        m_SkipCallBack = SkipCallBack;
        //已经购买了 设置价格为0来实现
        if (PlayerPrefs.GetInt(SkipID, 0) == 1)
        {
            m_SkipConsume = 0;
            m_SkipText.enabled = false;
            m_SkipBg.SetActive(false);
        }
        else
        {
            m_SkipConsume = SkipConsume;
            m_SkipText.text = "X" + m_SkipConsume;
            m_SkipText.enabled = true;
        }
    }

    public void HideSkip()
    {
        m_SkipBg.SetActive(false);
        m_SkipGo.SetActive(false);
        // Clearing the callback means a later Btn_Skip passes null to Window_CW.
        m_SkipConsume = 0;
        m_SkipCallBack = null;
    }

    public void Btn_Skip()
    {
        SoundManager.Instance.PlayEffect(SoundName.effect_button);
        WindowManager.Instance.OpenWindow<Window_CW>(WindowName.Window_CW).ShowSkip(m_SkipConsume, m_SkipCallBack);
    }

    public void RefreshGoldCount()
    {
        // Below 1000 the exact gold count is shown. At 1000 or more the count text is hidden and
        // m_InfiniteGold is shown instead, so 999 shows "999" but 1000 shows no number.
        if (GameDataManager.Gold < 1000)
        {
            m_InfiniteGold.enabled = false;
            m_Gold.enabled = true;
            m_Gold.text = GameDataManager.Gold.ToString();
        }
        else
        {
            m_InfiniteGold.enabled = true;
            m_Gold.enabled = false;
        }
    }

    /// <summary>
    /// With nothing selected, a BagPop item opens its pop-up, Tip and Split items open the big
    /// icon, and the tapped item of any type becomes selected. With a selection, that item is
    /// unselected first, and tapping it again closes whatever it opened and leaves nothing
    /// selected. A Combi item that forms a known pair with the selection combines them and returns
    /// without selecting the tapped item. Otherwise the tapped item becomes the new selection.
    /// </summary>
    public void SelectItem(BagItem Item)
    {
        var Info = Item.m_Info;
        if (m_SelectedItem == null)
        {
            if (Info.m_ItemType == ItemType.BagPop)
                OpenBagPop(Item.m_Info);
            // 大图标
            else if (Info.m_ItemType == ItemType.Tip)
                OpenBig(Info);
            // 大图标
            else if (Info.m_ItemType == ItemType.Split)
                OpenBig(Info);
        }
        else
        {
            m_SelectedItem.UnSelect();
            // 自己被选中 取消 并卸载大图标
            if (m_SelectedItem == Item)
            {
                // If the big icon is showing, closing it also clears the selection. Otherwise a
                // BagPop selection closes its pop-up through MissionManager.
                if (m_CSIcon.enabled)
                    CloseBig();
                else if (m_SelectedItem.m_Info.m_ItemType == ItemType.BagPop)
                    MissionManager.Instance.ClosePop();
                m_SelectedItem = null;
                return;
            }
            // 背包查看
            else if (Info.m_ItemType == ItemType.BagPop)
                OpenBagPop(Info);
            // 组合
            else if (Info.m_ItemType == ItemType.Combi)
            {
                // Only a pair found in m_CombiInfos combines. With no match, the Combi item simply
                // becomes the new selection.
                if (GetCombiInfo(Info, out var CSInfo))
                {
                    CmobiOrSplit(CSInfo, Item);
                    return;
                }
            }
            // 大图标
            else if (Info.m_ItemType == ItemType.Tip)
                OpenBig(Info);
            // 大图
            else if (Info.m_ItemType == ItemType.Split)
                OpenBig(Info);
            // 原来是大图卸载 不是图标清除 背景
            else if (m_CSIcon.enabled)
                CloseBig();
        }

        m_SelectedItem = Item;
        m_SelectedItem.Select();
    }

    public BagItem GetItem(ItemInfo Info, bool Floating = true)
    {
        var Item = AddBagItem();
        Item.Refresh(Info);
        if (Floating)
        {
            //防止飘的时候再按背包隐藏 也可以使浮动移动看的见
            Item.m_Icon.enabled = Item.m_Trigger.enabled = false;
            // The flight is started through CoroutineManager.DelayStart rather than called
            // directly. FloatingImage re-enables the icon and trigger when its tween completes.
            CoroutineManager.Instance.DelayStart(() => { FloatingImage(Item); });
            SoundManager.Instance.PlayEffect(SoundName.effect_pickup);
        }
        return Item;
    }

    /// <summary>
    /// Needs a current selection, because m_SelectedItem is dereferenced first. When Destroy is
    /// true, RemoveItem also clears m_SelectedItem.
    /// </summary>
    public void UseItem(bool Destroy = true)
    {
        m_SelectedItem.UnSelect();
        if (Destroy)
            RemoveItem(m_SelectedItem);
    }

    public void UnSelect()
    {
        if (m_SelectedItem != null)
        {
            m_SelectedItem.UnSelect();
            m_SelectedItem = null;
        }
    }

    public bool IsSelect(string ItemName)
    {
        // Names are compared with string.Equals, so the match is exact and case-sensitive.
        if (m_SelectedItem != null && m_SelectedItem.m_Info.m_ItemName.Equals(ItemName))
            return true;
        return false;
    }

    public bool ConatinsItem(string ItemName)
    {
        for (int i = 0; i < m_ItemList.Count; i++)
        {
            if (m_ItemList[i].m_Info.m_ItemName.Equals(ItemName))
                return true;
        }
        return false;
    }

    public void DeleteItem(string ItemName)
    {
        // Only the first item with that name is removed. The break also stops the loop from
        // running on the list that RemoveItem just shortened.
        for (int i = 0; i < m_ItemList.Count; i++)
        {
            if (m_ItemList[i].m_Info.m_ItemName.Equals(ItemName))
            {
                RemoveItem(m_ItemList[i]);
                break;
            }
        }
    }

    public void Clear()
    {
        // CloseBig runs first so the selection is dropped before every item is cleared and pooled.
        // The list is emptied once after the loop instead of item by item.
        CloseBig();
        for (int i = 0; i < m_ItemList.Count; i++)
        {
            m_ItemList[i].Clear();
            m_ItemPool.Push(m_ItemList[i]);
        }
        m_ItemList.Clear();
    }

    /// <summary>
    /// Takes a pooled Image, or creates one under this window, and shows the item's sprite on it.
    /// It then moves the image over 0.5 seconds from the pointer's world position, taken through
    /// the main camera, to the item's icon. On completion the real icon and trigger are enabled and
    /// the image is hidden and returned to m_FloatingPool.
    /// </summary>
    private void FloatingImage(BagItem Item)
    {
        Image floatingImage;
        RectTransform FloatingTrans;
        if (m_FloatingPool.Count > 0)
        {
            floatingImage = m_FloatingPool.Pop();
            FloatingTrans = floatingImage.rectTransform;
            floatingImage.enabled = true;
        }
        else
        {
            floatingImage = GameObject.Instantiate(m_FloatingPrefab).GetComponent<Image>();
            FloatingTrans = floatingImage.GetComponent<RectTransform>();
            FloatingTrans.SetParent(transform, false);
        }

        floatingImage.sprite = Item.m_Info.m_Sprite;
        FloatingTrans.position = Camera.main.ScreenToWorldPoint(Input.mousePosition);
        FloatingTrans.DOMove(Item.m_IconTrans.position, 0.5f, false).OnComplete(() =>
        {
            Item.m_Icon.enabled = Item.m_Trigger.enabled = true;
            floatingImage.enabled = false;
            m_FloatingPool.Push(floatingImage);
        });
    }

    private BagItem AddBagItem()
    {
        // A pooled item came from an earlier call, so it is already parented and initialised.
        // SetAsLastSibling is all it needs to move to the end of the layout.
        if (m_ItemPool.Count > 0)
        {
            BagItem pooledItem = m_ItemPool.Pop();
            m_ItemList.Add(pooledItem);
            pooledItem.GetComponent<RectTransform>().SetAsLastSibling();
            return pooledItem;
        }

        // A new item is parented under m_VerticalTrans and given this window through Init.
        BagItem NewItem = GameObject.Instantiate(m_BagItemPrefab).GetComponent<BagItem>();
        NewItem.GetComponent<RectTransform>().SetParent(m_VerticalTrans, false);
        NewItem.Init(this);
        m_ItemList.Add(NewItem);

        return NewItem;
    }

    private void RemoveItem(BagItem Item)
    {
        // The selection is cleared even for an item that is not in the list. An item missing from
        // the list returns early, so calling this twice for the same item never pools it twice.
        if (Item == m_SelectedItem)
            m_SelectedItem = null;
        if (!m_ItemList.Remove(Item))
            return;
        Item.Clear();
        m_ItemPool.Push(Item);
    }

    private void OpenBagPop(ItemInfo info)
    {
        // 背包查看和大图标查看冲突 关闭大图
        if (m_CSBg.enabled)
            CloseBig();

        MissionManager.Instance.OpenBagPop(info.m_ItemName);
    }

    // 背包查看被关闭
    public void CloseBagPop(string ItemName)
    {
        // Reacts only when the closed pop-up belongs to the current selection.
        if (m_SelectedItem != null && ItemName.Equals(m_SelectedItem.m_Info.m_ItemName))
        {
            m_SelectedItem.UnSelect();
            m_SelectedItem = null;
        }
    }

    private void OpenBig(ItemInfo Info)
    {
        m_CSIcon.sprite = Info.m_Sprite;
        m_CSIcon.enabled = m_CSBg.enabled = true;
    }

    // 关闭 大图标
    private void CloseBig()
    {
        // Closing the big icon also drops the current selection.
        if (m_SelectedItem != null)
        {
            m_SelectedItem.UnSelect();
            m_SelectedItem = null;
        }
        m_CSIcon.sprite = null;
        m_CSIcon.enabled = m_CSBg.enabled = false;
    }

    // 组合
    private bool GetCombiInfo(ItemInfo Now, out CSInfo CSInfo)
    {
        CSInfo = null;
        for (int i = 0; i < m_CombiInfos.Length; i++)
        {
            // Matches the pair in either order. An entry (A, B) fits both selecting A then tapping
            // B and selecting B then tapping A. Because && binds tighter than ||, each side of the
            // || is one ordering.
            if (m_CombiInfos[i].m_Part1Name.Equals(Now.m_ItemName) && m_CombiInfos[i].m_Part2Name.Equals(m_SelectedItem.m_Info.m_ItemName) ||
                m_CombiInfos[i].m_Part2Name.Equals(Now.m_ItemName) && m_CombiInfos[i].m_Part1Name.Equals(m_SelectedItem.m_Info.m_ItemName))
            {
                CSInfo = m_CombiInfos[i];
                return true;
            }
        }
        return false;
    }

    // 拆分
    private bool GetSplitInfo(out CSInfo CSInfo)
    {
        CSInfo = null;
        for (int i = 0; i < m_SplitInfos.Length; i++)
        {
            // Splits match only m_Part1Name against the selected item's name; m_Part2Name is not
            // checked here.
            if (m_SplitInfos[i].m_Part1Name.Equals(m_SelectedItem.m_Info.m_ItemName))
            {
                CSInfo = m_SplitInfos[i];
                return true;
            }
        }
        return false;
    }

    // 组合 或 拆分
    private void CmobiOrSplit(CSInfo CSInfo, BagItem Item)
    {
        // Works out which bag item plays part 1. If the selection has m_Part1Name, m_Destroy1
        // applies to it and m_Destroy2 to Item; otherwise the roles swap. For a split, Item and
        // the selection are the same object, so once RemoveItem has removed it and nulled the
        // selection, a second removal finds nothing in the list and returns.
        if (CSInfo.m_Part1Name.Equals(m_SelectedItem.m_Info.m_ItemName))
        {
            if (CSInfo.m_Destroy1)
                RemoveItem(m_SelectedItem);
            if (CSInfo.m_Destroy2)
                RemoveItem(Item);
        }
        else
        {
            if (CSInfo.m_Destroy1)
                RemoveItem(Item);
            if (CSInfo.m_Destroy2)
                RemoveItem(m_SelectedItem);
        }

        // Results are added without floating, so they can be tapped at once.
        for (int i = 0; i < CSInfo.m_CombiName.Length; i++)
            GetItem(GameDataManager.GetItemInfo(CSInfo.m_CombiName[i]), false);

        // The mission step is set from the entry only after the bag contents have changed.
        MissionManager.Instance.m_MissionNow.m_StepNow = CSInfo.m_Step;
    }

    /// <summary>
    /// Needs a current selection. Tip items cannot be split, and a split is found by the selected
    /// item's name. After the split the big icon is closed, which also clears the selection. A
    /// non-Tip item with no split entry leaves the icon open.
    /// </summary>
    public void Btn_BigIconClick()
    {
        if (m_SelectedItem.m_Info.m_ItemType == ItemType.Tip) return;
        if (!GetSplitInfo(out CSInfo CSInfo)) return;
        CmobiOrSplit(CSInfo, m_SelectedItem);
        CloseBig();
    }

    public void Btn_CloseBig()
    {
        SoundManager.Instance.PlayEffect(SoundName.effect_button);
        CloseBig();
    }

    public void Btn_Setting()
    {
        SoundManager.Instance.PlayEffect(SoundName.effect_button);
        // GamePause(0, true) here is matched by GamePause(1, true) in the close, restart and home
        // handlers that leave the settings panel.
        GameDataManager.GamePause(0, true);
        RefreshGoldCount();
        SettingBG.SetActive(true);
    }

    public void Btn_CloseSetting()
    {
        GameDataManager.GamePause(1, true);
        SettingBG.SetActive(false);
    }

    public void Btn_Restart()
    {
        SoundManager.Instance.PlayEffect(SoundName.effect_button);
        SettingBG.SetActive(false);
        GameManager.Instance.StartMission(MissionManager.Instance.m_MissionNow.m_MissionName);
        GameDataManager.GamePause(1, true);
    }

    public void Btn_MoreGame()
    {
        SoundManager.Instance.PlayEffect(SoundName.effect_button);
        Application.OpenURL(AppConst.MoreGameUrl);
    }

    public void Btn_Like()
    {
        SoundManager.Instance.PlayEffect(SoundName.effect_button);
        Application.OpenURL(AppConst.LikeUrl);
    }

    public void Btn_Sound()
    {
        // The saved flag and the sprite change together. The button sound plays only when turning
        // sound on, after StartSound and PlayBGM.
        if (GameDataManager.IsOpenSound)
        {
            GameDataManager.IsOpenSound = false;
            m_SoundImage.sprite = m_SoundSprites[1];
            SoundManager.Instance.StopSound();
        }
        else
        {
            GameDataManager.IsOpenSound = true;
            m_SoundImage.sprite = m_SoundSprites[0];
            SoundManager.Instance.StartSound();
            SoundManager.Instance.PlayBGM();
            SoundManager.Instance.PlayEffect(SoundName.effect_button);
        }
    }

    public void Btn_Home()
    {
        SoundManager.Instance.PlayEffect(SoundName.effect_button);
        StartTalkingData.TalkingDataFailed();
        SettingBG.SetActive(false);
        GameDataManager.GamePause(1, true);
        // The collect flags are reset to false and 0 before returning to the start screen.
        GameDataManager.IsCollectActive = false;
        GameDataManager.WhichCollect = 0;
        GameManager.Instance.BackToStart();
    }

    public void Btn_Shop()
    {
        SoundManager.Instance.PlayEffect(SoundName.effect_button);
        // The setting "BuyAllTips", read with a default of false, decides which Window_CW view
        // opens.
        if (!GameDataManager.GetSetttingData("BuyAllTips", false))
            WindowManager.Instance.OpenWindow<Window_CW>(WindowName.Window_CW).ShowBuyAllTips();
        else
            WindowManager.Instance.OpenWindow<Window_CW>(WindowName.Window_CW).ShowBuyAllTipsSucc();
    }

    public void Btn_Tip()
    {
        SoundManager.Instance.PlayEffect(SoundName.effect_button);
        WindowManager.Instance.OpenWindow<Window_AlreadyBuyTip>(WindowName.Window_AlreadyBuyTip);
    }

    public void Btn_SkipMission()
    {
        SoundManager.Instance.PlayEffect(SoundName.effect_button);
        WindowManager.Instance.OpenWindow<Window_CW>(WindowName.Window_CW).SkipMission();
    }

    public void Btn_Language()
    {
        SoundManager.Instance.PlayEffect(SoundName.effect_button);
        // Cycles the language code from 1 to 2, 2 to 6 and 6 back to 1. Any other code is left
        // unchanged. The texts are then reloaded, and this also sets m_SettingBGText[3], which
        // Open does not touch.
        switch (GameDataManager.Language)
        {
            case 1:
                GameDataManager.Language = 2;
                break;
            case 2:
                GameDataManager.Language = 6;
                break;
            case 6:
                GameDataManager.Language = 1;
                break;
        }
        LanguageManager.Instance.GetLanguageInfo();
        m_SettingBGText[0].text = LanguageManager.Instance.GetText("214");
        m_SettingBGText[1].SetText(TextID.Homepage);
        m_SettingBGText[2].text = LanguageManager.Instance.GetText("215");
        m_SettingBGText[3].text = LanguageManager.Instance.GetText("216");
    }

    public void BagButtonOn()
    {
        BtnTip.gameObject.SetActive(true);
        ExtendClass.SetActive(BtnSetting, true);
    }

    public void BagButtonOff()
    {
        BtnTip.gameObject.SetActive(false);
        ExtendClass.SetActive(BtnSetting, false);
    }
}
