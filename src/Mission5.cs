/*
 * Runs the sticky-paper level with a mosquito. M5Drag lets the paper move only downward, and on
 * release it tells Mission5, which shows the mosquito once the paper is at or below 1800. While
 * the mosquito is showing and has not flown, Update watches vertical acceleration, and a sharp
 * shake sends it away and sets "InsectFly". A release that leaves the paper below -1900 wins if
 * the mosquito has flown and fails with "RanOut" otherwise. Tapping the mosquito while it sits on
 * the paper fails at once.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using DG.Tweening;
using UnityEngine.UI;
using UnityEngine.EventSystems;


/// <summary>
/// Drag handler for the paper, which moves only downward and never above where the current drag
/// began.
/// </summary>
public class M5Drag : DragBase, IDragHandler, IBeginDragHandler, IEndDragHandler
{
    public Mission5 Miss;


    /// <summary>
    /// Position at drag start. OnDrag never moves the paper while it sits above this position.
    /// </summary>
    private Vector2 m_ItemOldPos;
    private Vector2 MidPosMove;
    private Vector2 m_ItemNewPos;
    private bool keepMove = false;

    // 按下事件
    public override void OnBeginDrag(PointerEventData eventData)
    {
        base.OnBeginDrag(eventData);

        m_ItemOldPos = m_trans.anchoredPosition;

        keepMove = false;
    }

    //拖动 上下
    public override void OnDrag(PointerEventData eventData)
    {

        RectTransformUtility.ScreenPointToLocalPointInRectangle(m_parent, eventData.position, m_camera, out m_NowPos);
        m_NowPos += m_Offset;
        m_NowPos.x = Mathf.Clamp(m_NowPos.x, m_Min.x, m_Max.x);
        m_NowPos.y = Mathf.Clamp(m_NowPos.y, m_Min.y, m_Max.y);

        MidPosMove = m_NowPos;

        // The paper moves only when the clamped target is lower than the paper and the paper is
        // not above its start. With a start y of 0, a target of -200 moves it to -200, and a later
        // target of -100 leaves it there.
        if (m_trans.anchoredPosition.y > MidPosMove.y)
        {
            if (m_trans.anchoredPosition.y <= m_ItemOldPos.y)
            {
                m_trans.anchoredPosition = MidPosMove;
            }
        }

    }

    // 抬起事件
    public override void OnEndDrag(PointerEventData eventData)
    {
        // Mission5 is told first, so its one-second check starts before the push below.
        Miss.OnEndDrag();

        m_ItemNewPos = m_trans.anchoredPosition;

        

        keepMove = true;


        // If this drag moved the paper down and left it at or above -1750, its Rigidbody2D gets a
        // downward force of 50.
        if (m_trans.anchoredPosition.y < m_ItemOldPos.y)
        {
            if (m_trans.anchoredPosition.y >= -1750f)
            {
                GetComponent<Rigidbody2D>().AddForce(Vector2.down * 50);
            }
        }

    }
}

/// <summary>
/// 纸有粘性的关卡
/// </summary>
public class Mission5 : MissionBase
{
    public Image DragPaper;
    public RectTransform LastPaper;
    public RectTransform insectRect;
    public Image insect;
    public Image insectShadow;
    public GameObject insectDeadOnPaper;
    public Image insectFly;
    public RectTransform targetPos;
    public RectTransform targetCenter;

    /// <summary>
    /// Acceleration keeps the previous reading, so dAccY is the change between two frames.
    /// </summary>
    private float previousAccY;
    private float currentAccY;
    private float dAccY;

    /// <summary>
    /// Cleared once a release leaves the paper below -1550; after that, shaking no longer sends the
    /// mosquito away.
    /// </summary>
    bool CanShake = true;

    public override void CompleteTween()
    {
        UIRoot.Instance.m_LoadingBg.raycastTarget = false;
        isRun = true;
        previousAccY = 0;
        currentAccY = 0;
        dAccY = 0;
    }

    private void Update()
    {
        //出现蚊子
        if (GameDataManager.GetOperation("InsectVisable") && !GameDataManager.GetOperation("InsectFly") && CanShake)
        {
            Acceleration();
            // Only a rise counts: a reading going from -0.5 to 0.4 gives 0.9 and triggers, while a
            // fall of the same size does not.
            if (dAccY > 0.8f)
            {
                Vibration();
            }
        }
    }

    //加速
    private void Acceleration()
    {
        currentAccY = Input.acceleration.y;

        dAccY = currentAccY - previousAccY;
        previousAccY = currentAccY;

    }
    //强烈震动
    public void Vibration()
    {
        // Pauses the current tween, then moves the mosquito to targetPos over one second while
        // spinning it two full turns.
        insectRect.DOPause();

        insectRect.DOMove(targetPos.position, 1f);
        CoroutineManager.Instance.DelayStart(0.1f, () =>
        {
            insect.Visiable();
        });
        insectRect.DOLocalRotate(new Vector3(0f, 0f, -720), 1f, RotateMode.FastBeyond360);
        // Setting "InsectFly" stops Update from calling this again and makes a later release below
        // -1900 a win.
        GameDataManager.SetOperation("InsectFly");
    }


    public void OnEndDrag()
    {
        StartCoroutine(Delay());
    }

    private IEnumerator Delay()
    {
        SoundManager.Instance.PlayEffect(SoundName.effect_ToiletPaper);

        if (GameDataManager.GetOperation("InsectFly")==false)
        {
            // Completing the running tweens settles the mosquito before the move after the wait.
            insectRect.DOComplete();
            
        }

        // The operation flag makes the mosquito appear only on the first release at or below 1800.
        if (DragPaper.rectTransform.anchoredPosition.y <= 1800 && GameDataManager.GetOperation("InsectVisable")==false)
        {
            insectRect.gameObject.SetActive(true);
            GameDataManager.SetOperation("InsectVisable");
        }

        if (DragPaper.rectTransform.anchoredPosition.y < -1550)
        {
            CanShake = false;
        }

        yield return new WaitForSeconds(1f);
        

        if (GameDataManager.GetOperation("InsectFly") == false)
        {
            insectRect.DOMove(targetCenter.position, 1f);
        }


        // Read after the wait, so movement from the release push counts toward -1900.
        if (DragPaper.rectTransform.anchoredPosition.y < -1900f)
        {
            if (GameDataManager.GetOperation("InsectFly"))
            {
                Succ();
            }
            else
            {
                DoFail("RanOut");
            }
        }

    }


    public void Btn_InsectPaperDead()
    {
        //击死图鉴
        AddCollect(13);

        // Paper dragging is turned off before failing, so no further release can run the check.
        DragPaper.raycastTarget = false;

        insectRect.DOPause();

        insect.InVisiable();
        insectShadow.InVisiable();

        insectDeadOnPaper.SetActive(true);
        DoFail("DeadOnPaper");
    }



    //失败
    public override void DoFail(string operationName)
    {
        base.DoFail(operationName);
        if (isEnd)
        {
            return;
        }
        isEnd = true;

        UIRoot.Instance.m_LoadingBg.raycastTarget = true;

        // The stuck mosquito moves to 150 above LastPaper. Half a second later a flying copy takes
        // over, and the result window opens at 1.5 seconds.
        if (operationName == "RanOut")
        {
            insectRect.DOAnchorPos(new Vector2(0, LastPaper.anchoredPosition.y+150), 0.5f);
            CoroutineManager.Instance.DelayStart(0.5f, () =>
            {
                SoundManager.Instance.PlayEffect(SoundName.effect_ManBellow);
                insectFly.gameObject.SetActive(true);
                insectFly.rectTransform.DOMove(targetCenter.position, 1f);
                insectFly.rectTransform.DOScale(new Vector3(1f, 1f, 1f), 1f);
                insectRect.gameObject.SetActive(false);
            });

            CoroutineManager.Instance.DelayStart(1.5f, () =>
            {
                Window_Result.Fail(0);
            });
        }
        else if (operationName == "DeadOnPaper")
        {
            CoroutineManager.Instance.DelayStart(1f, () =>
            {
                Window_Result.Fail(0);
            });
        }

    }


    //返回关卡界面
    public override void Succ()
    {
        base.Succ();
        if (isEnd)
        {
            return;
        }

        isEnd = true;

        UIRoot.Instance.m_LoadingBg.raycastTarget = true;

        // Hides the level, then opens the success window after one second.
        CoroutineManager.Instance.DelayStart(1f, () =>
        {
            this.gameObject.SetActive(false);
            Window_Result.Succ();
        });
    }
    

}
