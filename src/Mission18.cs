/*
 * Runs a timed shopping round on three shelves of eight item slots. Start fills the slots with
 * sprites and marks one slot per shelf as a wanted item shown in MomNeed. Once ShowA starts the
 * round, Update counts down 15 seconds and every 0.7 seconds has Move step the man one slot up or
 * down the current shelf. ClickItem takes the item where the man stands, checks it against the
 * wanted sprites and moves him to the next shelf. Three correct picks end in Succ; a wrong pick or
 * the clock reaching zero ends in DoFail.
 */
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;
using Norvario.SDK;

public class Mission18 : MissionBase
{
    public Text Countdown;
    public Text FailTime;

    public PlayFrameBySprites Mom;
    public Image[] MomNeed;
    public Sprite[] ItemSprite;
    public Image[] ItemGroup;
    public Sprite[] YesOrNo;
    public RectTransform Man;
    public Sprite[] ManSprite;

    /// <summary>
    /// Sprite index for each of the 24 slots; slots 0–7, 8–15 and 16–23 form shelves 0, 1 and 2.
    /// </summary>
    private int[] m_ItemRandom = new int[24];
    private int[] m_RandomNeed;

    /// <summary>
    /// Column order, shuffled in Start; its first three entries pick the wanted slot on each shelf.
    /// </summary>
    private int[] m_Random = { 0, 1, 2, 3, 4, 5, 6, 7 };

    private bool IsRun;
    private int ShelvesIndex;
    /// <summary>
    /// Slot index taken on each shelf, indexed by ShelvesIndex.
    /// </summary>
    private int[] TrueNmer = new int[3];
    /// <summary>
    /// Man's row on the current shelf, kept within 0 to 7 by Move; the slot is MoveIndex plus
    /// ShelvesIndex times 8.
    /// </summary>
    private int MoveIndex;
    private bool IsDown;
    private int SuccNumber;
    /// <summary>
    /// Seconds until the next Move step.
    /// </summary>
    private float waitTime = 0.7f;
    /// <summary>
    /// Seconds left before the OutTime failure; Succ also reads it to decide the bonus.
    /// </summary>
    private float m_Timer = 15f;

    private void Start ()
    {
        Countdown.text = LanguageManager.Instance.GetText("222");

        // getRandoms supplies 24 values in the range the sprites are indexed by, one per slot.
        m_ItemRandom = RandomNumber.getRandoms(24, 0, 24);
        for(int i = 0; i < m_ItemRandom.Length; i++)
        {
            ItemGroup[i].sprite = ItemSprite[m_ItemRandom[i]];
        }

        m_RandomNeed = RandomNumber.getRandoms(3, 0, 3);
        m_Random = Tools.RandomSort(m_Random);

        // Example: if m_Random begins 5, 2, 7, the wanted items are slots 5, 10 and 23, each shown
        // in the MomNeed position m_RandomNeed gives.
        MomNeed[m_RandomNeed[0]].sprite = ItemGroup[m_Random[0]].sprite;
        MomNeed[m_RandomNeed[1]].sprite = ItemGroup[m_Random[1] + 8].sprite;
        MomNeed[m_RandomNeed[2]].sprite = ItemGroup[m_Random[2] + 16].sprite;
    }

    public override void CompleteTween()
    {
        UIRoot.Instance.m_LoadingBg.raycastTarget = false;
        // This sets the base isRun; Update and ClickItem check IsRun, which only ShowA sets one
        // second later, so until then the man stays still and clicks are ignored.
        isRun = true;
        Invoke("ShowA", 1);
    }

    private void ShowA()
    {
        IsRun = true;
    }

    private void Update()
    {
        if (!IsRun)
            return;

        if (m_Timer > 0)
        {
            m_Timer -= Time.deltaTime;
            // The cast truncates, so 14.3 seconds left shows as 14.
            FailTime.text = ((int)m_Timer).ToString();
        }

        if (m_Timer <= 0)
        {
            m_Timer = 0;
            FailTime.text = m_Timer.ToString();
            // DoFail clears IsRun, so later frames return at the top of Update.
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
    /// Bounces the man along the shelf: starting at 0, calls give rows 1 through 7, then 6 back
    /// down to 0, then up again, using walk sprites 0 and 1 going up and 2 and 3 going down.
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
                // The x values -130, 75 and 260 are the three shelf columns; the zero duration
                // makes the man jump straight to the slot's height.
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
    /// Picks the slot under the man, e.g. shelf 1 with MoveIndex 3 takes slot 11, hides it and
    /// records it in TrueNmer.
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

        // Matching compares sprite references; a matched need is replaced by the YesOrNo[0]
        // sprite, so each need can be met only once.
        if (MomNeed[0].sprite == ItemGroup[TrueNmer[ShelvesIndex]].sprite)
        {
            MomNeed[0].sprite = YesOrNo[0];
            SuccNumber += 1;
        }
        else if (MomNeed[1].sprite == ItemGroup[TrueNmer[ShelvesIndex]].sprite)
        {
            MomNeed[1].sprite = YesOrNo[0];
            SuccNumber += 1;
        }
        else if (MomNeed[2].sprite == ItemGroup[TrueNmer[ShelvesIndex]].sprite)
        {
            MomNeed[2].sprite = YesOrNo[0];
            SuccNumber += 1;
        }
        else
        {
            DoFail("WrongItem");
        }

        // Each click moves to the next shelf at row 0 whatever the result; after the third pick
        // ShelvesIndex is 3 and no branch repositions the man.
        ShelvesIndex += 1;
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

        // SuccNumber above 2 means all three wanted items were picked.
        if (SuccNumber > 2)
        {
            Succ();
        }
    }

    public override void DoFail(string operationName)
    {
        base.DoFail(operationName);
        // The guard after the base call lets only the first failure or success change the scene.
        if (isEnd)
        {
            return;
        }

        IsRun = false;
        isEnd = true;
        UIRoot.Instance.m_LoadingBg.raycastTarget = true;
        Mom.Play();
        SoundManager.Instance.PlayEffect(SoundName.effect_MomAngry);

        // A wrong pick marks every need with the YesOrNo[1] sprite and waits two seconds before
        // the fail window; a timeout waits one.
        if (operationName == "WrongItem")
        {
            for (int i = 0; i < MomNeed.Length; i++)
            {
                MomNeed[i].sprite = YesOrNo[1];
            }

            CoroutineManager.Instance.DelayStart(2f, delegate ()
            {
                Window_Result.Fail(2);
            });
        }
        else if (operationName == "OutTime")
        {
            CoroutineManager.Instance.DelayStart(1f, delegate ()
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

        // Finishing with 8 or more of the 15 seconds left earns collectible 17; e.g. 8.3 seconds
        // left qualifies, 7.9 does not.
        if (m_Timer >= 8f)
        {
            base.AddCollect(17);
        }

        CoroutineManager.Instance.DelayStart(1f, delegate ()
        {
            base.gameObject.SetActive(false);
            Window_Result.Succ(false);
        });
    }
}
