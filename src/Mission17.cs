/*
 * Runs a timed three-shelf picking round. Twenty-four shuffled items sit on three shelves of
 * eight, and the mother asks for one item from each shelf, with the request icons in random order.
 * The man ping-pongs along the current shelf every 0.7 seconds. Each click picks his slot, scores
 * it against the requests and moves him on to the next shelf. Three correct picks win, while a
 * wrong pick or running out the 20-second timer loses; winning with 10 or more seconds left earns
 * an extra collectible.
 */
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;
using Norvario.SDK;

public class Mission17 : MissionBase
{
    [Header("倒计时文字")]
    public Text Countdown;
    [Header("剩余时间")]
    public Text FailTime;
    [Header("妈妈动画")]
    public PlayFrameBySprites Mom;
    [Header("妈妈需要的东西")]
    public Image[] MomNeed;
    [Header("货物")]
    public Sprite[] ItemSprite;
    [Header("货架")]
    public Image[] ItemGroup;
    [Header("对错图标")]
    public Sprite[] YesOrNo;
    [Header("男人")]
    public RectTransform Man;
    [Header("男人图片")]
    public Sprite[] ManSprite;
    //随机组需求图标
    int[] m_RandomNeed;
    //游戏主体
    bool IsRun;
    //货架
    int ShelvesIndex;
    //男人动作次数
    int MoveIndex;
    //上下移动
    bool IsDown;
    //成功次数
    int SuccNumber;


    //货物的随机组
    int[] m_ItemRandom = new int[24];
    /// <summary>
    /// Slot offsets within each shelf: entry k picks the request taken from shelf k.
    /// </summary>
    int[] m_Random = { 0, 1, 2, 3, 4, 5, 6, 7 };
    /// <summary>
    /// Holds the absolute ItemGroup index picked on each shelf, which is the shelf offset plus the
    /// slot.
    /// </summary>
    int[] TrueNmer = new int[3];

    float waitTime = 0.7f;
    float m_Timer = 20.0f;
    void Start()
    {
        Countdown.text = LanguageManager.Instance.GetText("222");
        //这个是24个物品
        m_ItemRandom = RandomNumber.getRandoms(24, 0, 24);
        // ItemGroup slots 0-7, 8-15 and 16-23 form the three shelves, and each slot gets the
        // sprite chosen by the matching entry of m_ItemRandom.
        for (int i = 0; i < m_ItemRandom.Length; i++)
        {

            ItemGroup[i].sprite = ItemSprite[m_ItemRandom[i]];

        }

        // m_RandomNeed decides which MomNeed icon shows each shelf's request, so the icon order
        // does not reveal the shelf. For example, if m_Random starts 5, 2, 7, the requested slots
        // are 5, 10 and 23.
        m_RandomNeed = RandomNumber.getRandoms(3, 0, 3);


        //这里是我要挑选的随机数组,这个是8个物品
        m_Random = m_Random.RandomSort();
        MomNeed[m_RandomNeed[0]].sprite = ItemGroup[m_Random[0]].sprite;
        MomNeed[m_RandomNeed[1]].sprite = ItemGroup[m_Random[1] + 8].sprite;
        MomNeed[m_RandomNeed[2]].sprite = ItemGroup[m_Random[2] + 16].sprite;


    }
    public override void CompleteTween()
    {

        UIRoot.Instance.m_LoadingBg.raycastTarget = false;
        isRun = true;
        Invoke("ShowA", 1);
    }

    void ShowA()
    {
        IsRun = true;
    }

    void Update()
    {
        if (!IsRun) { return; }
        // The label shows the truncated seconds left, so 19.6 shows 19. Once the timer is spent,
        // DoFail clears IsRun, so OutTime fires only once.
        if (m_Timer > 0)
        {

            m_Timer -= Time.deltaTime;
            FailTime.text = ((int)m_Timer).ToString();
        }
        if (m_Timer <= 0)
        {

            DoFail("OutTime");

        }

        if (waitTime >= 0)
        {
            waitTime -= Time.deltaTime;
        }
        if (waitTime < 0)
        {
            Move();
            waitTime = 0.7f;
        }

    }

    /// <summary>
    /// The same ping-pong as a single shelf of eight, but x is fixed per shelf (-130, 75, 260) and
    /// y comes from slot MoveIndex plus 8 times ShelvesIndex. After the third pick ShelvesIndex is
    /// 3, and no branch moves the man.
    /// </summary>
    public void Move()
    {
        if (!IsDown)
        {
            MoveIndex++;
            if (MoveIndex % 2 == 0)
            {
                Man.GetComponent<Image>().sprite = ManSprite[0];
            }
            else
            {
                Man.GetComponent<Image>().sprite = ManSprite[1];
            }
            if (ShelvesIndex == 0)
            {
                Man.DOAnchorPos(new Vector2(-130, ItemGroup[MoveIndex].rectTransform.anchoredPosition.y), 0);
            }
            else if (ShelvesIndex == 1)
            {
                Man.DOAnchorPos(new Vector2(75, ItemGroup[MoveIndex + 8].rectTransform.anchoredPosition.y), 0);
            }
            else if (ShelvesIndex == 2)
            {
                Man.DOAnchorPos(new Vector2(260, ItemGroup[MoveIndex + 16].rectTransform.anchoredPosition.y), 0);
            }


            if (MoveIndex >= 7)
            {
                IsDown = true;
            }
        }
        else
        {

            MoveIndex--;
            if (MoveIndex % 2 == 0)
            {
                Man.GetComponent<Image>().sprite = ManSprite[2];
            }
            else
            {
                Man.GetComponent<Image>().sprite = ManSprite[3];
            }
            if (ShelvesIndex == 0)
            {
                Man.DOAnchorPos(new Vector2(-130, ItemGroup[MoveIndex].rectTransform.anchoredPosition.y), 0);
            }
            else if (ShelvesIndex == 1)
            {
                Man.DOAnchorPos(new Vector2(75, ItemGroup[MoveIndex + 8].rectTransform.anchoredPosition.y), 0);
            }
            else if (ShelvesIndex == 2)
            {
                Man.DOAnchorPos(new Vector2(260, ItemGroup[MoveIndex + 16].rectTransform.anchoredPosition.y), 0);
            }

            if (MoveIndex <= 0)
            {
                IsDown = false;
            }

        }

    }

    /// <summary>
    /// The picked slot is hidden but keeps its sprite, so the comparison below still works. A match
    /// swaps that request icon for the tick, so the same request cannot be matched twice.
    /// </summary>
    public void ClickItem()
    {
        if (!IsRun) { return; }
        if (ShelvesIndex == 0)
        {

            ItemGroup[MoveIndex].gameObject.SetActive(false);
            TrueNmer[ShelvesIndex] = MoveIndex;
        }
        else if (ShelvesIndex == 1)
        {
            ItemGroup[MoveIndex + 8].gameObject.SetActive(false);
            TrueNmer[ShelvesIndex] = MoveIndex + 8;

        }
        else if (ShelvesIndex == 2)
        {
            ItemGroup[MoveIndex + 16].gameObject.SetActive(false);
            TrueNmer[ShelvesIndex] = MoveIndex + 16;

        }
        if (MomNeed[0].sprite == ItemGroup[TrueNmer[ShelvesIndex]].sprite)
        {
            MomNeed[0].sprite = YesOrNo[0];
            SuccNumber++;
        }
        else if (MomNeed[1].sprite == ItemGroup[TrueNmer[ShelvesIndex]].sprite)
        {
            MomNeed[1].sprite = YesOrNo[0];
            SuccNumber++;
        }
        else if (MomNeed[2].sprite == ItemGroup[TrueNmer[ShelvesIndex]].sprite)
        {

            MomNeed[2].sprite = YesOrNo[0];
            SuccNumber++;
        }
        else
        {
            DoFail("WrongItem");
        }



        // Whatever the result, the man moves to slot 0 of the next shelf, heading up, and gets a
        // full 0.7 s before his next step.
        ShelvesIndex++;
        MoveIndex = 0;
        IsDown = false;
        Man.GetComponent<Image>().sprite = ManSprite[0];
        waitTime = 0.7f;
        if (ShelvesIndex == 0)
        {
            Man.DOAnchorPos(new Vector2(-130, ItemGroup[MoveIndex].rectTransform.anchoredPosition.y), 0);
        }
        else if (ShelvesIndex == 1)
        {
            Man.DOAnchorPos(new Vector2(75, ItemGroup[MoveIndex + 8].rectTransform.anchoredPosition.y), 0);
        }
        else if (ShelvesIndex == 2)
        {
            Man.DOAnchorPos(new Vector2(260, ItemGroup[MoveIndex + 16].rectTransform.anchoredPosition.y), 0);
        }

        // SuccNumber above 2 means all three requests were met.
        if (SuccNumber > 2)
        {

            Succ();
        }



    }



    /// <summary>
    /// WrongItem marks every request with a cross and opens the result after 2 s; OutTime opens it
    /// after 1 s.
    /// </summary>
    public override void DoFail(string operationName)
    {
        base.DoFail(operationName);

        if (isEnd)
        {
            return;
        }
        IsRun = false;
        isEnd = true;
        UIRoot.Instance.m_LoadingBg.raycastTarget = true;
        Mom.Play();
        SoundManager.Instance.PlayEffect(SoundName.effect_MomAngry);
        if (operationName == "WrongItem")
        {

            for (int i = 0; i < MomNeed.Length; i++)
            {
                MomNeed[i].sprite = YesOrNo[1];
            }
            CoroutineManager.Instance.DelayStart(2, () =>
            {
                Window_Result.Fail(2);
            });
        }
        else if (operationName == "OutTime")
        {
            CoroutineManager.Instance.DelayStart(1, () =>
            {
                Window_Result.Fail(2);
            });
        }

    }
    public override void Succ()
    {
        base.Succ();
        if (isEnd)
        {
            return;
        }
        IsRun = false;
        isEnd = true;
        UIRoot.Instance.m_LoadingBg.raycastTarget = true;
        // An m_Timer of 10 or more means the round was won within the first 10 of its 20 seconds.
        if (m_Timer >= 10)
        {

            AddCollect(16);
        }
        CoroutineManager.Instance.DelayStart(1, () =>
         {
             this.gameObject.SetActive(false);
             Window_Result.Succ(false);
         });

    }
}
