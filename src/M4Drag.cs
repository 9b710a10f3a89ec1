/*
 * Drags a UI item that can only move downward, never above where the drag began, and on release
 * pushes its Rigidbody2D down if it moved down and is not below -1750.
 */
using UnityEngine;
using UnityEngine.EventSystems;

public class M4Drag:DragBase,IDragHandler,IBeginDragHandler,IEndDragHandler
{
    public Mission4 Miss;
    Vector2 m_ItemOldPos;
    Vector2 MidPosMove;
    Vector2 m_ItemNewPos;
    bool keepMove;
    public override void OnBeginDrag(PointerEventData eventData)
    {
        base.OnBeginDrag(eventData);
        Miss.OnBeginDrag();
        m_ItemOldPos = m_trans.anchoredPosition;
        keepMove = false;

    }
    public override void OnDrag(PointerEventData eventData)
    {
        // The pointer is turned into parent-local space, shifted by the grab offset and clamped to
        // the base class limits. The item only accepts a lower y: from y -100, a target of -150 is
        // applied but -50 is ignored.
        RectTransformUtility.ScreenPointToLocalPointInRectangle(m_parent, eventData.position, m_camera, out m_NowPos);
        m_NowPos += m_Offset;
        m_NowPos.x = Mathf.Clamp(m_NowPos.x, m_Min.x, m_Max.x);
        m_NowPos.y = Mathf.Clamp(m_NowPos.y, m_Min.y, m_Max.y);

        MidPosMove = m_NowPos;
        if (m_trans.anchoredPosition.y>MidPosMove.y)
        {
            if (m_trans.anchoredPosition.y <= m_ItemOldPos.y)
            {
                m_trans.anchoredPosition = MidPosMove;
            }
        }

    }
    public override void OnEndDrag(PointerEventData eventData)
    {
        Miss.OnEndDrag();
        m_ItemNewPos = m_trans.anchoredPosition;
        keepMove = true;
        if (m_trans.anchoredPosition.y<m_ItemOldPos.y)
        {
            if (m_trans.anchoredPosition.y>= -1750)
            {
                GetComponent<Rigidbody2D>().AddForce(Vector2.down * 50);
            }
        }
    }
}
