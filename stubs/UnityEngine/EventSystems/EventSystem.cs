/* Part of the stand-in for the Unity engine: UnityEngine.EventSystems — UIBehaviour, EventSystem
   (current, RaycastAll over the scene's Graphics front to back: hierarchy order is draw order, later
   siblings in front), the event data and RaycastResult. */
using System.Collections.Generic;
using UnityEngine.UI;

namespace UnityEngine.EventSystems
{
    public abstract class UIBehaviour : MonoBehaviour
    {
        public virtual bool IsActive() => isActiveAndEnabled;
    }

    public class EventSystem : UIBehaviour
    {
        static EventSystem s_Current;

        public static EventSystem current
        {
            get
            {
                // When no EventSystem has registered itself, this getter falls back to
                // FindObjectOfType; Unity's getter does not search the scene and returns null
                // until an enabled EventSystem has registered.
                if (s_Current == null) s_Current = FindObjectOfType<EventSystem>();
                return s_Current;
            }
            set => s_Current = value;
        }
        void OnEnable() { if (s_Current == null) s_Current = this; }
        void OnDisable() { if (s_Current == (object)this) s_Current = null; }

        public void RaycastAll(PointerEventData eventData, List<RaycastResult> raycastResults)
        {
            raycastResults.Clear();
            RaycastScene(eventData.position, raycastResults);
        }

        // Active, enabled Graphics with raycastTarget under a Canvas whose rect holds the point, unless a
        // CanvasGroup above them does not block raycasts. Front-most first.
        internal static void RaycastScene(Vector2 screenPos, List<RaycastResult> results)
        {
            var hits = new List<Graphic>();
            foreach (GameObject root in Runtime.s_Roots.ToArray())
                if (root.m_InScene) Walk(root.m_Transform, false, false, screenPos, hits);
            for (int i = hits.Count - 1; i >= 0; i--)
                results.Add(new RaycastResult { gameObject = hits[i].gameObject });
        }
        static void Walk(Transform t, bool inCanvas, bool blocked, Vector2 screenPos, List<Graphic> hits)
        {
            GameObject go = t.m_GameObject;
            if (!go.m_ActiveSelf || go.m_Loading) return;
            foreach (Component c in go.m_Components)
            {
                if (c is Canvas canvas && canvas.m_Enabled) inCanvas = true;
                else if (c is CanvasGroup g && g.m_Enabled && !g.blocksRaycasts) blocked = true;
            }
            // Once a CanvasGroup has turned blocking on, it stays on for the whole subtree. In
            // Unity, a lower CanvasGroup with ignoreParentGroups set stops the upward check, so it
            // can lift the block.
            if (inCanvas && !blocked)
                foreach (Component c in go.m_Components)
                    if (c is Graphic gr && gr.m_Enabled && gr.raycastTarget && t is RectTransform rt
                        && RectTransformUtility.RectangleContainsScreenPoint(rt, screenPos)) hits.Add(gr);
            foreach (Transform child in t.m_Children) Walk(child, inCanvas, blocked, screenPos, hits);
        }
    }

    /// <summary>
    /// Holds only the hit object. Unity's RaycastResult also carries distance, depth, sorting data
    /// and world position.
    /// </summary>
    public struct RaycastResult
    {
        public GameObject gameObject { get; set; }
    }

    public abstract class AbstractEventData { }

    public class BaseEventData : AbstractEventData
    {
        /// <summary>
        /// The event system argument is dropped. Unity keeps it in the event data.
        /// </summary>
        public BaseEventData(EventSystem eventSystem) { }
    }

    public class PointerEventData : BaseEventData
    {
        /// <summary>
        /// Only Left exists here. Unity also defines Right and Middle.
        /// </summary>
        public enum InputButton { Left = 0 }

        public PointerEventData(EventSystem eventSystem) : base(eventSystem) { }

        public GameObject pointerDrag { get; set; }
        public bool eligibleForClick { get; set; }
        public Vector2 position { get; set; }
        public Vector2 delta { get; set; }
        public bool dragging { get; set; }
        public InputButton button { get; set; }
        public Camera pressEventCamera { get; set; }
        public GameObject pointerPress { get; set; }
    }
}
