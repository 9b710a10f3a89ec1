/*
 * Runs a one-step tutorial overlay that accepts input only inside a circle and passes it through
 * to the control underneath. Init caches the overlay's material and RectTransform and must run
 * before InitClick. InitClick sets the circle, the guide type, the text and the finish callback,
 * then shows the overlay. A tap (type 0) or a whole drag (type 1) that starts inside the circle is
 * re-sent to the object under the overlay. When that input is done, Complete stops the finger
 * tweens, hides the overlay and runs the callback.
 */
using System;
using System.Collections.Generic;
using DG.Tweening;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

public class Guide : MonoBehaviour, IPointerClickHandler, IDragHandler, IEndDragHandler, IBeginDragHandler
{
    public Text m_GuideText;

    public RectTransform m_FingerTrans;

    internal Image m_FingerImage;

    private RectTransform m_Trans;

    private Material m_Material;

    /// <summary>
    /// 操作名称
    /// </summary>
    private string m_OperationName;

    private Action m_FinishCallBack;

    /// <summary>
    /// Each pointer handler checks this and returns at once when its kind of input is not the
    /// active one.
    /// </summary>
    private int m_GuideType;//0点击 1滑动

    private ScrollRect m_Scroll;//滑动区域

    /// <summary>
    /// Center and radius of the accepted circle, in the overlay's local space, as read by
    /// ChargeEventIn.
    /// </summary>
    private float m_TargetRadius = 100;

    private Vector2 m_TargetPos = new Vector2(65, 0);

    internal Sequence m_Tweener = null;


    /// <summary>
    /// Stretches the overlay to the full-screen size so it covers and catches every pointer event.
    /// </summary>
    public void Init()
    {
        m_Material = GetComponent<Image>().material;
        m_Trans = GetComponent<RectTransform>();
        m_FingerImage = m_FingerTrans.GetComponent<Image>();
        m_Trans.sizeDelta = UIRoot.Instance.m_FullScreenSize;
    }


    /// <summary>
    /// 初始化手指引导
    /// </summary>
    /// <param name="Pos">点击屏幕坐标</param>
    /// <param name="Radius">点击范围半径</param>
    /// <param name="OperationName">操作名称</param>
    /// <param name="FinishCallBack">点击完成之后的回调</param>
    /// <param name="GuideType">引导类型 0点击 1滑动</param>
    /// <param name="GuideText">引导文本</param>
    public void InitClick(Vector2 Pos, float Radius, string OperationName, Action FinishCallBack =null,int GuideType = 0,string GuideText=null)
    {
        transform.SetAsLastSibling();
        m_OperationName = OperationName;
        // The center is shifted left by Radius, the same point sent to the shader's _Center. For
        // example, Pos (300,200) with Radius 50 gives a target of (250,200).
        m_TargetPos = Pos - new Vector2(Radius, 0);
        m_TargetRadius = Radius;

        m_Material.SetVector("_Center", Pos - new Vector2(Radius, 0));
        // _Silder is set to 1136 and then tweened down to Radius over 0.5 seconds.
        m_Material.SetFloat("_Silder", 1136);
        m_Material.DOFloat(Radius, "_Silder", 0.5f);
        m_GuideType = GuideType;
        m_FinishCallBack = FinishCallBack;

        gameObject.SetActive(true);

        Vector2 FingerStart = Pos + new Vector2(-Radius, 0);
        m_FingerImage.color = Color.white;
        m_FingerTrans.anchoredPosition = FingerStart;
        m_GuideText.text = GuideText;
    }

    public void OnPointerClick(PointerEventData eventData)
    {
        //点击动画的情况
        if (m_GuideType != 0)
        {
            return;
        }
        // Taps outside the circle are swallowed by the overlay and do not finish the guide.
        if (ChargeEventIn(eventData.position))
        {
            PassClickEvent(eventData, ExecuteEvents.pointerClickHandler);
            Complete();
        }
    }

    public void OnBeginDrag(PointerEventData eventData)
    {
        //滑动动画的情况
        if (m_GuideType != 1)
        {
            return;
        }
        //点击事件在圆内
        if (ChargeEventIn(eventData.position))
        {
            List<RaycastResult> Results = new List<RaycastResult>();
            EventSystem.current.RaycastAll(eventData, Results);
            // The second raycast hit is taken as the object under the overlay. The drag is only
            // forwarded if that object has a ScrollRect.
            m_Scroll = Results[1].gameObject.GetComponent<ScrollRect>();
            if (m_Scroll == null)
            {
                return;
            }
            // The ScrollRect gets the same start sequence it would get from a direct drag, so it
            // sets up its drag state before OnDrag arrives.
            m_Scroll.OnInitializePotentialDrag(eventData);
            m_Scroll.OnBeginDrag(eventData);
        }

    }

    public void OnDrag(PointerEventData eventData)
    {
        //滑动动画的情况
        if (m_GuideType != 1)
        {
            return;
        }
        // m_Scroll is only set when a drag began inside the circle, so drags that start elsewhere
        // are ignored.
        if (m_Scroll != null)
        {
            m_Scroll.OnDrag(eventData);
        }
    }

    public void OnEndDrag(PointerEventData eventData)
    {
        //滑动动画的情况
        if (m_GuideType != 1)
        {
            return;
        }
        if (m_Scroll != null)
        {
            m_Scroll.OnEndDrag(eventData);
            m_Scroll = null;
            Complete();
        }
    }


    /// <summary>
    /// 判定点击是不是在点击圆内
    /// </summary>
    /// <param name="Pos"></param>
    /// <returns></returns>
    public bool ChargeEventIn(Vector2 Pos)
    {
        Vector2 LocalPos;
        if (RectTransformUtility.ScreenPointToLocalPointInRectangle(m_Trans, Pos, Camera.main, out LocalPos))
        {
            // A point exactly on the edge counts as inside. It returns false when the screen point
            // cannot be projected onto the overlay.
            return Vector2.Distance(LocalPos, m_TargetPos) > m_TargetRadius ? false : true;
        }
        return false;
    }


    /// <summary>
    /// 穿透点击事件
    /// </summary>
    /// <typeparam name="T"></typeparam>
    /// <param name="data"></param>
    /// <param name="function"></param>
    public void PassClickEvent<T>(PointerEventData data, ExecuteEvents.EventFunction<T> function) where T : IEventSystemHandler
    {
        List<RaycastResult> Results = new List<RaycastResult>();
        EventSystem.current.RaycastAll(data, Results);
        // The event goes to the second hit, which is the same target choice as in OnBeginDrag.
        ExecuteEvents.Execute(Results[1].gameObject, data, function);
    }


    /// <summary>
    /// 完成
    /// </summary>
    public void Complete()
    {
        // Tweens are stopped before the overlay is hidden, and the callback runs last, after the
        // overlay is already inactive.
        m_FingerTrans.DOKill(false);
        m_Tweener.Kill(false);
        gameObject.SetActive(false);
        if (m_FinishCallBack != null)
        {
            m_FinishCallBack();
        }
    }
}
