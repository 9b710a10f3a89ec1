/*
 * Runs a harder sticky-paper level where the mosquito must be swatted. M6Drag moves the paper only
 * downward and reports each release to Mission6, which shows the mosquito once the paper is at or
 * below 1800. A sharp shake starts a flight along a DOTweenPath of about three seconds, with the
 * paper locked. During that flight the mosquito can be swatted, setting "InsectDead". If the
 * flight ends unswatted, the level fails with "DeadOnPaper". A release below -1900 wins only if
 * the mosquito was swatted and fails with "RanOut" otherwise.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using DG.Tweening;
using UnityEngine.UI;
using UnityEngine.EventSystems;


/// <summary>
/// Same downward-only paper drag as in the sticky-paper level, reporting releases to Mission6.
/// </summary>
public class M6Drag : DragBase, IDragHandler, IBeginDragHandler, IEndDragHandler
{
    public Mission6 Miss;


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

        // The paper follows the target only when it is lower than the paper and the paper is not
        // above its drag-start position; upward pulls are ignored.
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
        Miss.OnEndDrag();

        m_ItemNewPos = m_trans.anchoredPosition;

        keepMove = true;

        // A downward release that leaves the paper at or above -1750 gets a downward force of 50
        // on its Rigidbody2D.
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
/// 紙有粘性的關卡
/// </summary>
public class Mission6 : MissionBase
{
    public RectTransform Parent;
    public Image DragPaper;
    public RectTransform LastPaper;
    public RectTransform insectRect;
    public Image insect;
    public Image insectShadow;
    public GameObject insectDeadOnPaper;
    public Image insectFly;
    public Image insectRotate;
    public Image BtnInsect;
    public Image insectDead;
    public Image insectDeadLiquid;
    /// <summary>
    /// Not serialized. CompleteTween fetches it from insectRotate, so Vibration needs CompleteTween
    /// to have run first.
    /// </summary>
    DOTweenPath insectTween;
    public Image HandClear;

    public RectTransform targetPos;
    public RectTransform targetCenter;

    private float previousAccY;
    private float currentAccY;
    private float dAccY;

    bool CanShake = true;
    /// <summary>
    /// True while a flight is in progress, so shakes during a flight do nothing.
    /// </summary>
    bool IsFly;

    public override void CompleteTween()
    {
        UIRoot.Instance.m_LoadingBg.raycastTarget = false;
        isRun = true;
        previousAccY = 0;
        currentAccY = 0;
        dAccY = 0;

        insectTween = insectRotate.GetComponent<DOTweenPath>();
    }

    private void Update()
    {
        //出现蚊子 拖纸的时候不能击死
        if (GameDataManager.GetOperation("InsectVisable") && !GameDataManager.GetOperation("InsectDead") && CanShake)
        {
            Acceleration();
            // dAccY is the rise in acceleration y since the last frame; for example, from -0.3 to
            // 0.6 gives 0.9, which starts a flight.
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
        if (!GameDataManager.GetOperation("InsectDead")&&IsFly==false)
        {
            // Completing the mosquito's tweens settles it before the path animation plays.
            insectRect.DOComplete();
            insectTween.DOPlay();
            IsFly = true;
            // The paper stays locked until the 3.1-second check finds the mosquito swatted.
            DragPaper.raycastTarget = false;//纸巾不可滑动
            CoroutineManager.Instance.DelayStart(0.1f, () =>
            {
                insectShadow.InVisiable();
                insectRotate.Visiable();
                // Swat taps are accepted only after 0.1 seconds, when the spinning mosquito has
                // replaced the shadow.
                BtnInsect.raycastTarget = true;
            });

            // At 2.8 seconds an unswatted mosquito swaps back to its shadow, the path pauses at 3
            // seconds, and the outcome is decided at 3.1 seconds.
            CoroutineManager.Instance.DelayStart(2.8f, () =>
            {
                if (GameDataManager.GetOperation("InsectDead"))
                {
                    return;
                }
                insectShadow.Visiable();
                insectRotate.InVisiable();
                
            });

            CoroutineManager.Instance.DelayStart(3f, () =>
            {
                insectTween.DOPause();
                //停止动画
            });

            CoroutineManager.Instance.DelayStart(3.1f, () =>
            {
                // A swatted mosquito unlocks the paper and allows another flight. Otherwise the
                // level fails, since the mosquito landed back on the paper.
                if (GameDataManager.GetOperation("InsectDead"))
                {
                    DragPaper.raycastTarget = true;
                    IsFly = false;
                }
                else
                {
                    DoFail("DeadOnPaper");
                }
            });
        }


    }


    public void OnEndDrag()
    {
        StartCoroutine(Delay());
    }

    private IEnumerator Delay()
    {
        SoundManager.Instance.PlayEffect(SoundName.effect_ToiletPaper);



        if (GameDataManager.GetOperation("InsectDead") == false)
        {
            insectRect.DOComplete();
        }

        if (DragPaper.rectTransform.anchoredPosition.y <= 1800 && GameDataManager.GetOperation("InsectVisable") == false)
        {
            insectRect.gameObject.SetActive(true);
            GameDataManager.SetOperation("InsectVisable");
        }


        // Past -1550, shaking is no longer checked, so a mosquito not yet swatted can't be made to
        // fly.
        if (DragPaper.rectTransform.anchoredPosition.y < -1550)
        {
            CanShake = false;
        }

        yield return new WaitForSeconds(1f);


        if (GameDataManager.GetOperation("InsectDead") == false)
        {
            insectRect.DOMove(targetCenter.position, 1f);
        }


        // Read after the one-second wait, so movement from the release push counts.
        if (DragPaper.rectTransform.anchoredPosition.y < -1900f)
        {
            if (GameDataManager.GetOperation("InsectDead"))
            {
                Succ();
            }
            else
            {
                DoFail("RanOut");
            }
        }

    }


    /// <summary>
    /// Tapping the mosquito while it sits on the paper unlocks collectible 13, locks the paper, and
    /// fails the level.
    /// </summary>
    public void Btn_InsectPaperDead()
    {
        //击死图鉴
        AddCollect(13);

        DragPaper.raycastTarget = false;

        insectRect.DOPause();

        insect.InVisiable();
        insectShadow.InVisiable();

        insectDeadOnPaper.SetActive(true);
        DoFail("DeadOnPaper");
    }
    //当蚊子飞起时候才可击死
    public void Btn_InsectDead()
    {
        //已经击死 过
        if (GameDataManager.GetOperation("InsectDead"))
        {
            return;
        }

        // Each swat adds one to GameDataManager.InsectDead. Once it reaches 5, this and every
        // later swat call AddCollect(15).
        GameDataManager.InsectDead += 1;
        if (GameDataManager.InsectDead >= 5)
        {
            AddCollect(15);
        }


        // Turning off the button and setting "InsectDead" below keeps this from running twice. The
        // flag also makes the 3.1-second check in Vibration restore the paper.
        BtnInsect.raycastTarget = false;

        insectTween.DOPause();

        insectRotate.InVisiable();
        insectDead.Visiable();
        insectDeadLiquid.Visiable();

        GameDataManager.SetOperation("InsectDead");//打死了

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

        // Running out of paper with a live mosquito unlocks collectible 14 before the
        // stuck-mosquito animation.
        if (operationName == "RanOut")
        {
            //黏住图鉴
            AddCollect(14);

            insectRect.DOAnchorPos(new Vector2(0, LastPaper.anchoredPosition.y + 150), 0.5f);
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
        // Reparents the hand to Parent, then moves it by (30, 50) and back over five one-second
        // linear legs. The level is hidden after two seconds.
        HandClear.transform.SetParent(Parent);
        HandClear.Visiable();
        HandClear.rectTransform.DOAnchorPos(new Vector2(HandClear.rectTransform.anchoredPosition.x + 30, HandClear.rectTransform.anchoredPosition.y + 50), 1f)
             .SetLoops(5, LoopType.Yoyo).SetEase(Ease.Linear);

        CoroutineManager.Instance.DelayStart(2f, () =>
        {
            this.gameObject.SetActive(false);
            Window_Result.Succ();
        });
    }

}
