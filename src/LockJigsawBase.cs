/*
 * Runs a jigsaw lock whose pieces are dragged onto matching target slots. Each LockJigsawDragItem
 * passes its drag events to the lock. The lock moves the dragged piece and, on release, either
 * snaps it to its own target when it is close enough or sends it back to where the drag began. The
 * dragged piece's transform and start position are shared fields, so each drag must begin before
 * it moves or ends. Every release ends with ChargeOpen testing the first four pieces against their
 * targets.
 */
using DG.Tweening;
using PathologicalGames;
using System;
using UnityEngine;
using UnityEngine.Advertisements;
using UnityEngine.EventSystems;
using UnityEngine.UI;
public class LockJigsawBase : LockBase
{
    public RectTransform m_BG;
    public LockJigsawDragItem[] m_DragItems;
    public LockJigsawDragItem[] m_TargetItems;
    public Vector2 m_MaxPos = new Vector2(265, 265);
    public Vector2 m_MinPos = new Vector2(-265, -265);
    /// <summary>
    /// Stores the optional first name as m_BagItemName and gives each piece a reference back to
    /// this lock so its drag events reach it.
    /// </summary>
    public override void Init(params string[] itemName)
    {
        if (itemName.Length > 0)
        {
            m_BagItemName = itemName[0];
        }
        for (int i = 0; i < m_DragItems.Length; i++)
        {
            m_DragItems[i].Init(this);
        }
    }
    /// <summary>
    /// Scatters every piece to a random anchored position inside the box from m_MinPos to m_MaxPos,
    /// which by default is ±265 on each axis.
    /// </summary>
    public void RadomAllFragment()
    {
        for (int i = 0; i < m_DragItems.Length; i++)
        {
            m_DragItems[i].GetComponent<RectTransform>().anchoredPosition = new Vector2(UnityEngine.Random.Range(m_MinPos.x, m_MaxPos.x), UnityEngine.Random.Range(m_MinPos.y, m_MaxPos.y));
        }
    }
    public void ChargeOpen()
    {
        // Opens only when each of the first four pieces lies within a squared distance of 500
        // (about 22 units) of the target at the same index.
        if ((m_DragItems[0].GetComponent<RectTransform>().anchoredPosition - m_TargetItems[0].GetComponent<RectTransform>().anchoredPosition).sqrMagnitude < 500 && 
            (m_DragItems[1].GetComponent<RectTransform>().anchoredPosition - m_TargetItems[1].GetComponent<RectTransform>().anchoredPosition).sqrMagnitude < 500 &&
            (m_DragItems[2].GetComponent<RectTransform>().anchoredPosition - m_TargetItems[2].GetComponent<RectTransform>().anchoredPosition).sqrMagnitude < 500 && 
            (m_DragItems[3].GetComponent<RectTransform>().anchoredPosition - m_TargetItems[3].GetComponent<RectTransform>().anchoredPosition).sqrMagnitude < 500)
        {
            LockOpen();
        }
    }
    RectTransform trans;
    Vector2 regionPos;
    public void DragBegin(LockJigsawDragItem Item)
    {
        // 纪录拖拽对象
        trans = Item.GetComponent<RectTransform>();
        regionPos = trans.anchoredPosition;
    }
    public void DragMove(LockJigsawDragItem Item, Vector2 Delta)
    {
        trans.anchoredPosition += Delta;
    }
    public void DragEnd(LockJigsawDragItem Item)
    {
        // 确定位置
        for (int i = 0; i < m_DragItems.Length; i++)
        {
            // 已经放置就退出
            if (m_DragItems[i].GetComponent<RectTransform>().anchoredPosition.Equals(m_TargetItems[i].GetComponent<RectTransform>().anchoredPosition))
            {
                continue;
            }
            // Snaps only the dragged piece, and only to its own target. The squared gap must be
            // under an eighth of the squared size, so a 100 by 100 piece (20000 × 0.125 = 2500)
            // snaps within 50 units.
            if (m_DragItems[i] == Item && (trans.anchoredPosition - m_TargetItems[i].GetComponent<RectTransform>().anchoredPosition).sqrMagnitude <
                trans.sizeDelta.sqrMagnitude * 0.125f)
            {
                trans.anchoredPosition = m_TargetItems[i].GetComponent<RectTransform>().anchoredPosition;
                TweenX.m_Instance.LockJigsaw(trans);
                // Turning off raycasts stops a snapped piece from taking any further drags.
                m_DragItems[i].GetComponent<Image>().raycastTarget = false;
                break;
            }
        }
        // A piece resting on none of the four targets returns to the position recorded in
        // DragBegin.
        if (!trans.anchoredPosition.Equals(m_TargetItems[0].GetComponent<RectTransform>().anchoredPosition) &&
            !trans.anchoredPosition.Equals(m_TargetItems[1].GetComponent<RectTransform>().anchoredPosition) &&
            !trans.anchoredPosition.Equals(m_TargetItems[2].GetComponent<RectTransform>().anchoredPosition) &&
            !trans.anchoredPosition.Equals(m_TargetItems[3].GetComponent<RectTransform>().anchoredPosition))
        {
            trans.anchoredPosition = regionPos;
            TweenX.m_Instance.LockMoveTo(trans.transform);
        }
        ChargeOpen();
    }
}
public class LockJigsawDragItem : MonoBehaviour, IBeginDragHandler, IDragHandler, IEndDragHandler
{
    public Vector2 m_MaxPos = new Vector2(265, 265);
    public Vector2 m_MinPos = new Vector2(-265, -265);
    public Vector2 m_TargetPos;
    LockJigsawBase m_Lock;
    public void Init(LockJigsawBase Lock)
    {
        m_Lock = Lock;
    }
    public void OnBeginDrag(PointerEventData eventData)
    {
        m_Lock.DragBegin(this);
    }
    public void OnDrag(PointerEventData eventData)
    {
        m_Lock.DragMove(this, eventData.delta);
    }
    public void OnEndDrag(PointerEventData eventData)
    {
        m_Lock.DragEnd(this);
    }
}
