/* Part of the stand-in for the Unity engine: UnityEngine.UI controls and effects — Selectable, Button
   (invokes onClick on a pointer click when interactable), ScrollRect (moves its content while
   dragged), Shadow/Outline, AspectRatioFitter. */
using System;
using UnityEngine.Events;
using UnityEngine.EventSystems;

namespace UnityEngine.UI
{
    public class Selectable : UIBehaviour
    {
        [SerializeField] bool m_Interactable = true;

        public bool interactable { get => m_Interactable; set => m_Interactable = value; }
        public virtual bool IsInteractable()
        {
            if (!m_Interactable) return false;
            // Every enabled CanvasGroup up to the root is consulted, while Unity stops at a group
            // marked ignoreParentGroups, which this stub's CanvasGroup does not have.
            for (Transform t = transform; t != null; t = t.parent)
                foreach (CanvasGroup g in t.GetComponents<CanvasGroup>())
                    if (g.enabled && !g.interactable) return false;
            return true;
        }
    }

    public class Button : Selectable, IPointerClickHandler
    {
        [Serializable]
        public class ButtonClickedEvent : UnityEvent { }

        [SerializeField] ButtonClickedEvent m_OnClick = new ButtonClickedEvent();

        public ButtonClickedEvent onClick { get => m_OnClick; set => m_OnClick = value; }

        public virtual void OnPointerClick(PointerEventData eventData)
        {
            if (eventData.button != PointerEventData.InputButton.Left) return;
            if (!IsActive() || !IsInteractable()) return;
            m_OnClick.Invoke();
        }
    }

    public class ScrollRect : UIBehaviour, IInitializePotentialDragHandler, IBeginDragHandler, IDragHandler, IEndDragHandler
    {
        public enum MovementType { Unrestricted = 0, Elastic = 1, Clamped = 2 }

        [SerializeField] RectTransform m_Content;
        [SerializeField] RectTransform m_Viewport;
        [NonSerialized] Vector2 m_PointerStartLocal, m_ContentStartPosition;
        [NonSerialized] bool m_Dragging;

        public RectTransform content { get => m_Content; set => m_Content = value; }
        public bool horizontal { get; set; } = true;
        public bool vertical { get; set; } = true;
        public MovementType movementType { get; set; } = MovementType.Elastic;
        RectTransform ViewRect => m_Viewport != null ? m_Viewport : (RectTransform)transform;

        public virtual void OnInitializePotentialDrag(PointerEventData eventData) { }
        public virtual void OnBeginDrag(PointerEventData eventData)
        {
            if (eventData.button != PointerEventData.InputButton.Left || !IsActive() || m_Content == null) return;
            RectTransformUtility.ScreenPointToLocalPointInRectangle(ViewRect, eventData.position, eventData.pressEventCamera, out m_PointerStartLocal);
            m_ContentStartPosition = m_Content.anchoredPosition;
            m_Dragging = true;
        }
        public virtual void OnDrag(PointerEventData eventData)
        {
            if (!m_Dragging || eventData.button != PointerEventData.InputButton.Left || !IsActive() || m_Content == null) return;
            RectTransformUtility.ScreenPointToLocalPointInRectangle(ViewRect, eventData.position, eventData.pressEventCamera, out Vector2 local);
            Vector2 pos = m_ContentStartPosition + (local - m_PointerStartLocal);
            if (!horizontal) pos.x = m_Content.anchoredPosition.x;
            if (!vertical) pos.y = m_Content.anchoredPosition.y;
            // Elastic content follows the pointer freely here and is snapped back at once in
            // OnEndDrag, while Unity adds rubber-band resistance during the drag, eases back over
            // time, and keeps scrolling by inertia after release.
            m_Content.anchoredPosition = movementType == MovementType.Clamped ? Clamp(pos) : pos;
        }
        public virtual void OnEndDrag(PointerEventData eventData)
        {
            if (!m_Dragging) return;
            m_Dragging = false;
            if (movementType != MovementType.Unrestricted && m_Content != null) m_Content.anchoredPosition = Clamp(m_Content.anchoredPosition);
        }

        // Keeps the content covering the view (or inside it when smaller), in the view's local space.
        Vector2 Clamp(Vector2 anchored)
        {
            Rect view = ViewRect.rect;
            Vector2 old = m_Content.anchoredPosition;
            m_Content.anchoredPosition = anchored;
            Vector3 min = ViewRect.InverseTransformPoint(m_Content.TransformPoint(m_Content.rect.min));
            Vector3 max = ViewRect.InverseTransformPoint(m_Content.TransformPoint(m_Content.rect.max));
            m_Content.anchoredPosition = old;
            Vector2 offset = Vector2.zero;
            float dx = (max.x - min.x) < view.width ? view.xMin - min.x : 0, dy = (max.y - min.y) < view.height ? view.yMax - max.y : 0;
            if (max.x - min.x >= view.width) { if (min.x > view.xMin) dx = view.xMin - min.x; else if (max.x < view.xMax) dx = view.xMax - max.x; }
            if (max.y - min.y >= view.height) { if (min.y > view.yMin) dy = view.yMin - min.y; else if (max.y < view.yMax) dy = view.yMax - max.y; }
            offset = new Vector2(horizontal ? dx : 0, vertical ? dy : 0);
            return anchored + offset;
        }
    }

    public abstract class BaseMeshEffect : UIBehaviour { }

    /// <summary>
    /// Adds nothing to any mesh here, while Unity's Shadow draws an offset copy of the graphic and
    /// Outline draws several such copies.
    /// </summary>
    public class Shadow : BaseMeshEffect { }

    public class Outline : Shadow { }

    // The aspect ratio is kept; no layout is done.
    public class AspectRatioFitter : UIBehaviour
    {
        public float aspectRatio { get; set; } = 1;
    }
}
