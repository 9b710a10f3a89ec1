/*
 * Tracks which numbered steps of a mission are done, plays an intro card when the mission opens,
 * shows success or failure after a delay, and runs timed chat bubbles. Init must run before Open
 * or any step access, since it sets the name and sizes the step array. Open, Success, Failed and
 * StartChat each turn on raycasts on the loading background. When the intro card finishes, control
 * passes to CompleteTween, and Succ, DoFail, KeyDown and KeyUp are empty hooks for subclasses.
 */
using DG.Tweening;
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class MissionBase : MonoBehaviour
{
    public MissionName m_MissionName
    {
        get;
        private set;
    }
    /// <summary>
    ///    步骤 保存任务进行步骤的变量
    /// </summary>
    public int m_StepNow
    {
        // Returns the first step from 1 upward that is not complete, or 1 when all of them are;
        // slot 0 is never read here.
        get
        {
            for (int i = 1; i < m_StepComplete.Length; i++)
            {
                if (!m_StepComplete[i])
                {
                    return i;
                }
            }
            return 1;
        }
        set
        {
            // Marks the slot one below the value, clamped to 0..m_StepMax. With m_StepMax 3,
            // setting 2 marks slot 1, and the getter then returns 2.
            m_StepComplete[Mathf.Clamp(value - 1, 0, m_StepMax)] = true;
        }
    }
    /// <summary>
    /// 最大进程
    /// </summary>
    public int m_StepMax;
    /// <summary>
    /// 步骤完成
    /// </summary>
    public bool[] m_StepComplete;

    // 保存功能权限
    internal Dictionary<string, bool> m_OperationDic = new Dictionary<string, bool>();

    //是否是结局
    internal bool isEnd = false;

    //任务是否运行
    internal bool isRun = false;

    private int NowMission;

    private RectTransform TipAnim;
    private Text TipUpText;
    private Text TipDownText;
    GameObject TipCard;
    GameObject MissionMask;
    RectTransform MaskRect;
    Vector2 BeginPos = new Vector2(550, 0);
    Vector2 EndPos = new Vector2(-550, 0);
    public virtual void Init(MissionName Name)
    {
        m_MissionName = Name;
        // Has one slot more than m_StepMax so that steps 1 through m_StepMax each have their own
        // index.
        m_StepComplete = new bool[m_StepMax + 1];
    }

    public virtual void Open()
    {
        UIRoot.Instance.m_LoadingBg.raycastTarget = true;
        transform.SetAsLastSibling();
        gameObject.SetActive(true);
        if (AdManager.Instance != null)
        {
            AdManager.Instance.ShowInterstitialAd_WaitTime(false);
        }

        // The mask and tip card are fresh copies parented under this mission at unit scale, and
        // both are destroyed when the card's slide ends.
        MissionMask = AssetBundleManager.Instance.LoadAsset<GameObject>(AssetBundleNames.prefabs, "MissionMask");
        MissionMask = GameObject.Instantiate(MissionMask);
        MaskRect = MissionMask.GetComponent<RectTransform>();
        MaskRect.SetParent(gameObject.GetComponent<RectTransform>());
        MaskRect.localScale = new Vector2(1, 1);

        TipCard = AssetBundleManager.Instance.LoadAsset<GameObject>(AssetBundleNames.prefabs, "TipCard");
        TipCard = GameObject.Instantiate(TipCard);
        TipAnim = TipCard.GetComponent<RectTransform>();
        TipAnim.SetParent(gameObject.GetComponent<RectTransform>());
        TipAnim.anchoredPosition = BeginPos;
        TipAnim.localScale = new Vector2(1, 1);
        // The prefab must hold its up and down Text components at child indices 1 and 2.
        TipUpText = TipAnim.GetChild(1).GetComponent<Text>();
        TipDownText = TipAnim.GetChild(2).GetComponent<Text>();

        TipDownText.text = LanguageManager.Instance.GetText("3000");

        // Picks the chapter line from the current mission's name in bands of three. Below m3 uses
        // key "3001", below m6 uses "3002", and so on up to "3008" below m24; later missions keep
        // the prefab's text.
        if (MissionManager.Instance.m_MissionNow.m_MissionName < MissionName.m3)
        {
            TipUpText.text = LanguageManager.Instance.GetText("300" + 1);
        }
        else if (MissionManager.Instance.m_MissionNow.m_MissionName < MissionName.m6)
        {
            TipUpText.text = LanguageManager.Instance.GetText("300" + 2);
        }
        else if (MissionManager.Instance.m_MissionNow.m_MissionName < MissionName.m9)
        {
            TipUpText.text = LanguageManager.Instance.GetText("300" + 3);
        }
        else if (MissionManager.Instance.m_MissionNow.m_MissionName < MissionName.m12)
        {
            TipUpText.text = LanguageManager.Instance.GetText("300" + 4);
        }
        else if (MissionManager.Instance.m_MissionNow.m_MissionName < MissionName.m15)
        {
            TipUpText.text = LanguageManager.Instance.GetText("300" + 5);
        }
        else if (MissionManager.Instance.m_MissionNow.m_MissionName < MissionName.m18)
        {
            TipUpText.text = LanguageManager.Instance.GetText("300" + 6);
        }
        else if (MissionManager.Instance.m_MissionNow.m_MissionName < MissionName.m21)
        {
            TipUpText.text = LanguageManager.Instance.GetText("300" + 7);
        }
        else if (MissionManager.Instance.m_MissionNow.m_MissionName < MissionName.m24)
        {
            TipUpText.text = LanguageManager.Instance.GetText("300" + 8);
        }

        // Slides the card from x 550 to -550 over 4 seconds at constant speed. Only then is the
        // bag button restored, the card and mask removed, and CompleteTween called.
        TipAnim.DOAnchorPos(EndPos, 4f).SetEase(Ease.Linear)
            .OnComplete(() =>
                {
                    Window_Bag bag = WindowManager.Instance.GetWindow<Window_Bag>(WindowName.Window_Bag);
                    if (bag != null)
                    {
                        bag.BagButtonOn();
                    }
                    Destroy(MissionMask);
                    Destroy(TipCard);
                    CompleteTween();
                }
            );

        StartTalkingData.TalkingDataBegin();
    }
    public virtual void Close()
    {
        MissionManager.Instance.ClearAll();
        // The bag window is used without a null check, so it must exist when Close runs.
        WindowManager.Instance.GetWindow<Window_Bag>(WindowName.Window_Bag).Clear();
    }
    /// <summary>
    /// 任务成功
    /// </summary>
    public void Success(float delay = 0)
    {
        // Input is blocked at once, while the result window opens only after the delay in seconds.
        UIRoot.Instance.m_LoadingBg.raycastTarget = true;

        CoroutineManager.Instance.DelayStart(delay, () =>
        {
            Window_Result.Succ(false);
        });
    }
    /// <summary>
    /// 任务失败
    /// </summary>
    public void Failed(float delay = 0)
    {
        UIRoot.Instance.m_LoadingBg.raycastTarget = true;
        CoroutineManager.Instance.DelayStart(delay, () =>
        {
            Window_Result.Fail();
        });
    }
    public void Btn_PanelClose()
    {
        MissionManager.Instance.ClosePanel();
    }
    public void StartChat(RectTransform[] Trans, Text[] Texts, int[] ChatSide, string[] ChatIndex, Action FinishCallBack)
    {
        UIRoot.Instance.m_LoadingBg.raycastTarget = true;
        float delay = 0;
        // Each line starts at the running delay, shows for its length times AppConst.ChatSpeed,
        // and is followed one second later by the next. With speed s and lines of 20 and 10
        // characters, they start at 0 and 1 + 20s, and the callback runs at 2 + 30s.
        for (int i = 0; i < ChatIndex.Length; i++)
        {
            // A per-pass copy of i is needed, since otherwise every lambda would see the loop
            // variable's final value.
            int j = i;
            var str = LanguageManager.Instance.GetText(ChatIndex[i]);
            var time = str.Length * AppConst.ChatSpeed;
            CoroutineManager.Instance.DelayStart(delay, () =>
            {
                // ChatSide picks which bubble speaks. The first speaker pops in, and on a change
                // of speaker the previous bubble shrinks away while the new one pops in.
                if (j == 0)
                {
                    Trans[ChatSide[j]].DOScale(Vector3.one, 0.25f).SetEase(Ease.OutBack);
                }
                else
                {
                    if (ChatSide[j] != ChatSide[j - 1])
                    {
                        Trans[ChatSide[j - 1]].DOScale(Vector3.zero, 0.25f);
                        Trans[ChatSide[j]].DOScale(Vector3.one, 0.25f).SetEase(Ease.OutBack);
                    }
                }
                Texts[ChatSide[j]].SetChatText(str, time);
            });
            delay = delay + 1 + time;
        }
        CoroutineManager.Instance.DelayStart(delay, () =>
        {
            // FinishCallBack is invoked without a null check, so callers must pass one.
            FinishCallBack();
        });
    }
    /// <summary>
    /// 当功能失效时
    /// </summary>
    public virtual void DoFail(string operationName)
    {

    }
    /// <summary>
    /// 任务成功
    /// </summary>
    public virtual void Succ()
    {


    }

    public virtual void CompleteTween()
    {


    }

    public virtual void AddCollect(int CollectIndex)
    {
        // Only the first collection of an index is saved and flagged; repeats change nothing.
        if (!GameDataManager.GetCollectData("Collect" + CollectIndex, false))
        {
            GameDataManager.SaveCollect("Collect" + CollectIndex, "1");
            GameDataManager.IsCollectActive = true;
            GameDataManager.WhichCollect = CollectIndex;
        }
    }
    public virtual void KeyDown(MPointClick Item)
    {

    }

    public virtual void KeyUp(MPointClick Item)
    {

    }
}
