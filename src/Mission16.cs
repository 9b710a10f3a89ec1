/*
 * Runs a single-pick shelf round. A random item is shown as the mother's request, and the man
 * jumps along the shelf one slot every 0.7 seconds. A click picks the slot he stands on: the
 * requested item wins, any other loses, and either way the round ends at once.
 */
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;
using Norvario.SDK;

public class Mission16 : MissionBase
{

    [Header("妈妈动画")]
    public PlayFrameBySprites Mom;
    [Header("妈妈需要的东西")]
    public Image[] MomNeed;
    [Header("货架")]
    public Image[] Items;
    [Header("东西")]
    public Sprite[] ItemSprite;
    [Header("对号叉号")]
    public Sprite[] YesOrNo;
    [Header("男人")]
    public RectTransform Man;
    [Header("男人图片")]
    public Sprite[] ManSprite;
    //当前的货物
    int WhichItem;
    //游戏主体
    bool IsRun;
    //男人动作次数
    int MoveIndex;
    //上下移动
    bool IsDown;


    /// <summary>
    /// Item sprite indices. Start shuffles them once for the request and again for the shelf
    /// layout.
    /// </summary>
    int[] m_Random = { 0, 1, 2, 3, 4, 5, 6, 7 };
    int[] m_ItemRandom = { 0, 1, 2, 3, 4, 5, 6, 7 };
    int SuccNumber = 0;

    float waitTime = 0.7f;
    void Start()
    {
        // The request is ItemSprite[m_Random[0]], and the shelf slots take sprites from a second
        // shuffle of the same indices, so Items may have at most eight entries.
        m_Random = m_Random.RandomSort();
        MomNeed[0].sprite = ItemSprite[m_Random[0]];
        m_ItemRandom = m_Random.RandomSort();
        for (int i = 0; i < Items.Length; i++)
        {
            Items[i].sprite = ItemSprite[m_ItemRandom[i]];
        }


    }
    /// <summary>
    /// isRun is set at once, but the local IsRun that drives Move and ClickItem only turns on a
    /// second later.
    /// </summary>
    public override void CompleteTween()
    {

        UIRoot.Instance.m_LoadingBg.raycastTarget = false;
        isRun = true;
        CoroutineManager.Instance.DelayStart(1, () =>
        {
            IsRun = true;
        }
        );

    }

    void Update()
    {
        if (!IsRun) { return; }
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
    /// Ping-pongs MoveIndex across the shelf and snaps the man to that slot's y with a zero-length
    /// tween. With eight items it runs 1 to 7, then 6 down to 0, then up again, so slot 0 is first
    /// reached on the way back. Sprites 0 and 1 alternate going up, and 2 and 3 going down.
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
            Man.DOAnchorPos(new Vector2(Man.anchoredPosition.x, Items[MoveIndex].rectTransform.anchoredPosition.y), 0);
            WhichItem++;
            if (MoveIndex >= Items.Length - 1)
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
            Man.DOAnchorPos(new Vector2(Man.anchoredPosition.x, Items[MoveIndex].rectTransform.anchoredPosition.y), 0);
            WhichItem--;
            if (MoveIndex <= 0)
            {
                IsDown = false;
            }


        }

    }

    /// <summary>
    /// Sprites are compared by reference. A slot that is already hidden is ignored, so clicks on it
    /// do nothing.
    /// </summary>
    public void ClickItem()
    {
        if (!IsRun) { return; }
        if (MomNeed[0].sprite == Items[MoveIndex].sprite && Items[MoveIndex].isActiveAndEnabled == true)
        {
            Items[MoveIndex].gameObject.SetActive(false);
            Succ();
        }
        else if (MomNeed[0].sprite != Items[MoveIndex].sprite && Items[MoveIndex].isActiveAndEnabled == true)
        {
            Items[MoveIndex].gameObject.SetActive(false);
            DoFail("WrongItem");
        }
    }



    /// <summary>
    /// Only WrongItem opens the result window, two seconds after the mother's animation starts.
    /// </summary>
    public override void DoFail(string operationName)
    {
        base.DoFail(operationName);

        if (isEnd)
        {
            return;
        }
        MomNeed[0].sprite = YesOrNo[1];
        IsRun = false;
        isEnd = true;
        UIRoot.Instance.m_LoadingBg.raycastTarget = true;
        Mom.Play();
        SoundManager.Instance.PlayEffect(SoundName.effect_MomAngry);
        if (operationName == "WrongItem")
        {
            CoroutineManager.Instance.DelayStart(2, () =>
            {
                Window_Result.Fail(2);
            });
        }


    }
    /// <summary>
    /// Shows the tick in place of the request, then hides the mission and opens the success window
    /// a second later.
    /// </summary>
    public override void Succ()
    {
        base.Succ();
        if (isEnd)
        {
            return;
        }
        MomNeed[0].sprite = YesOrNo[0];
        IsRun = false;
        isEnd = true;
        UIRoot.Instance.m_LoadingBg.raycastTarget = true;
        CoroutineManager.Instance.DelayStart(1, () =>
          {
              this.gameObject.SetActive(false);
              Window_Result.Succ(false);
          });


    }
}
