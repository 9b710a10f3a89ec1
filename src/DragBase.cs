/*
 * Base of the draggable UI pieces. The piece follows the finger in its parent's space, keeping the
 * offset it was grabbed at, clamped to m_Min..m_Max. Subclasses override the handlers.
 */
using UnityEngine;
using UnityEngine.EventSystems;

public class DragBase : MonoBehaviour, IBeginDragHandler, IDragHandler, IEndDragHandler
{
    public Vector2 m_Min;
    public Vector2 m_Max;

    protected RectTransform m_trans;
    protected RectTransform m_parent;
    protected Camera m_camera;
    protected Vector2 m_NowPos;
    protected Vector2 m_Offset;

    void Awake()
    {
        m_trans = GetComponent<RectTransform>();
        m_parent = m_trans.parent as RectTransform;
        m_camera = Camera.main;
    }

    public virtual void OnBeginDrag(PointerEventData eventData)
    {
        RectTransformUtility.ScreenPointToLocalPointInRectangle(m_parent, eventData.position, m_camera, out m_NowPos);
        m_Offset = m_trans.anchoredPosition - m_NowPos;
    }

    public virtual void OnDrag(PointerEventData eventData)
    {
        RectTransformUtility.ScreenPointToLocalPointInRectangle(m_parent, eventData.position, m_camera, out m_NowPos);
        m_NowPos += m_Offset;
        m_NowPos.x = Mathf.Clamp(m_NowPos.x, m_Min.x, m_Max.x);
        m_NowPos.y = Mathf.Clamp(m_NowPos.y, m_Min.y, m_Max.y);
        m_trans.anchoredPosition = m_NowPos;
    }

    public virtual void OnEndDrag(PointerEventData eventData)
    {
    }
}
