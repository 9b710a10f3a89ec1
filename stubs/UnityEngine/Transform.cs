/* Part of the stand-in for the Unity engine: Transform (the tree and a 2D affine geometry: z rotation
   and scale), RectTransform (anchors, pivot, sizeDelta, anchoredPosition kept consistent with the
   parent rect, Unity's rules) and RectTransformUtility. World units are screen pixels; a root
   RectTransform carrying a Canvas is centred on the screen with the screen's size. */
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    // 2D affine map: x' = a*x + c*y + tx, y' = b*x + d*y + ty (z carried separately).
    internal struct Affine
    {
        public float a, b, c, d, tx, ty, tz;
        public static Affine TRS(Vector3 p, float degrees, Vector3 s)
        {
            double r = degrees * Math.PI / 180;
            float cos = (float)Math.Cos(r), sin = (float)Math.Sin(r);
            return new Affine { a = cos * s.x, b = sin * s.x, c = -sin * s.y, d = cos * s.y, tx = p.x, ty = p.y, tz = p.z };
        }
        public static Affine operator *(Affine m, Affine n) => new Affine
        {
            a = m.a * n.a + m.c * n.b, b = m.b * n.a + m.d * n.b,
            c = m.a * n.c + m.c * n.d, d = m.b * n.c + m.d * n.d,
            tx = m.a * n.tx + m.c * n.ty + m.tx, ty = m.b * n.tx + m.d * n.ty + m.ty, tz = m.tz + n.tz
        };
        public Vector3 Point(Vector3 p) => new Vector3(a * p.x + c * p.y + tx, b * p.x + d * p.y + ty, p.z + tz);
        public Affine Inverse
        {
            get
            {
                float det = a * d - b * c;
                if (Math.Abs(det) < 1e-12f) det = 1e-12f;
                float ia = d / det, ib = -b / det, ic = -c / det, id = a / det;
                return new Affine { a = ia, b = ib, c = ic, d = id, tx = -(ia * tx + ic * ty), ty = -(ib * tx + id * ty), tz = -tz };
            }
        }
    }

    public class Transform : Component
    {
        [NonSerialized] internal Transform m_Parent;
        [NonSerialized] internal List<Transform> m_Children = new List<Transform>();
        internal Vector3 m_LocalPosition;
        internal Vector3 m_LocalEuler;
        internal Vector3 m_LocalScale = Vector3.one;

        internal Transform() { }

        // ---- local geometry (RectTransform overrides the position part)
        internal virtual Vector3 GetLocalPosition() => m_LocalPosition;
        internal virtual void SetLocalPosition(Vector3 v) => m_LocalPosition = v;
        /// <summary>
        /// Only the z angle enters the matrix, so x and y rotations set through the euler
        /// properties have no effect on positions here, unlike Unity, which applies the full 3D
        /// rotation.
        /// </summary>
        internal Affine LocalMatrix => Affine.TRS(GetLocalPosition(), m_LocalEuler.z, m_LocalScale);
        internal Affine WorldMatrix => m_Parent == null ? LocalMatrix : m_Parent.WorldMatrix * LocalMatrix;

        public Vector3 localPosition { get => GetLocalPosition(); set => SetLocalPosition(value); }
        public Vector3 position
        {
            get => WorldMatrix.Point(Vector3.zero);
            set => SetLocalPosition(m_Parent == null ? value : m_Parent.WorldMatrix.Inverse.Point(value));
        }
        public Vector3 localScale { get => m_LocalScale; set => m_LocalScale = value; }
        /// <summary>
        /// Multiplies the local scales up the chain axis by axis and ignores rotation, while
        /// Unity's lossyScale takes rotated parents into account.
        /// </summary>
        public Vector3 lossyScale
        {
            get { Vector3 s = m_LocalScale; for (Transform p = m_Parent; p != null; p = p.m_Parent) s = Vector3.Scale(s, p.m_LocalScale); return s; }
        }
        public Vector3 localEulerAngles
        {
            get => new Vector3(Mathf.Repeat(m_LocalEuler.x, 360), Mathf.Repeat(m_LocalEuler.y, 360), Mathf.Repeat(m_LocalEuler.z, 360));
            set => m_LocalEuler = value;
        }
        public Vector3 eulerAngles
        {
            // Sums each axis's angles up the chain, which agrees with Unity only for rotations
            // about z; Unity composes rotations as quaternions.
            get { Vector3 e = m_LocalEuler; for (Transform p = m_Parent; p != null; p = p.m_Parent) e += p.m_LocalEuler; return new Vector3(Mathf.Repeat(e.x, 360), Mathf.Repeat(e.y, 360), Mathf.Repeat(e.z, 360)); }
            set { Vector3 e = value; for (Transform p = m_Parent; p != null; p = p.m_Parent) e -= p.m_LocalEuler; m_LocalEuler = e; }
        }

        public void Rotate(Vector3 eulers) => m_LocalEuler += eulers;
        public Vector3 TransformPoint(Vector3 position) => WorldMatrix.Point(position);
        public Vector3 InverseTransformPoint(Vector3 position) => WorldMatrix.Inverse.Point(position);

        // ---- hierarchy
        public Transform parent { get => m_Parent; set => SetParent(value, true); }
        public int childCount => m_Children.Count;
        public Transform GetChild(int index) => m_Children[index];
        public bool IsChildOf(Transform parent)
        {
            for (Transform t = this; t != null; t = t.m_Parent) if (t == parent) return true;
            return false;
        }
        public Transform Find(string n)
        {
            Transform t = this;
            foreach (string part in n.Split('/'))
            {
                if (part.Length == 0) continue;
                Transform found = null;
                foreach (Transform c in t.m_Children) if (c.m_GameObject.name == part) { found = c; break; }
                if (found == null) return null;
                t = found;
            }
            return t;
        }

        public void SetParent(Transform parent) => SetParent(parent, true);
        public void SetParent(Transform p, bool worldPositionStays)
        {
            if (p == m_Parent) return;
            for (Transform t = p; t != null; t = t.m_Parent)
                if (t == this) { Debug.LogError("Cannot parent a transform under itself or its child."); return; }
            Affine world = WorldMatrix;
            Vector3 euler = eulerAngles, lossy = lossyScale;
            bool inScene = m_GameObject.InScene;
            Detach();
            m_Parent = p;
            if (p != null) p.m_Children.Add(this);
            else { m_GameObject.m_InScene = inScene; if (inScene) Runtime.s_Roots.Add(m_GameObject); }
            if (worldPositionStays)
            {
                position = world.Point(Vector3.zero);
                eulerAngles = euler;
                Vector3 ps = p == null ? Vector3.one : p.lossyScale;
                m_LocalScale = new Vector3(Div(lossy.x, ps.x), Div(lossy.y, ps.y), Div(lossy.z, ps.z));
            }
            Runtime.Refresh(m_GameObject);
        }
        static float Div(float a, float b) => b == 0 ? a : a / b;
        internal void Detach()
        {
            if (m_Parent != null) m_Parent.m_Children.Remove(this);
            else Runtime.s_Roots.Remove(m_GameObject);
            m_Parent = null;
        }
        public void SetSiblingIndex(int index)
        {
            if (m_Parent != null)
            {
                List<Transform> s = m_Parent.m_Children;
                s.Remove(this);
                s.Insert(Mathf.Clamp(index, 0, s.Count), this);
            }
            else if (Runtime.s_Roots.Remove(m_GameObject))
                Runtime.s_Roots.Insert(Mathf.Clamp(index, 0, Runtime.s_Roots.Count), m_GameObject);
        }
        public void SetAsLastSibling() => SetSiblingIndex(int.MaxValue);

        // AddComponent<RectTransform> on a plain GameObject: the transform becomes a RectTransform.
        internal void ReplaceWithRect()
        {
            var rt = new RectTransform { m_GameObject = m_GameObject, m_Parent = m_Parent, m_Children = m_Children, m_LocalEuler = m_LocalEuler, m_LocalScale = m_LocalScale };
            Vector3 lp = GetLocalPosition();
            if (m_Parent != null) m_Parent.m_Children[m_Parent.m_Children.IndexOf(this)] = rt;
            foreach (Transform c in m_Children) c.m_Parent = rt;
            m_GameObject.m_Components[m_GameObject.m_Components.IndexOf(this)] = rt;
            m_GameObject.m_Transform = rt;
            rt.SetLocalPosition(lp);
            m_Destroyed = true;
        }
    }

    public sealed class RectTransform : Transform
    {
        internal Vector2 m_AnchorMin = new Vector2(0.5f, 0.5f);
        internal Vector2 m_AnchorMax = new Vector2(0.5f, 0.5f);
        internal Vector2 m_Pivot = new Vector2(0.5f, 0.5f);
        internal Vector2 m_SizeDelta = new Vector2(100, 100);
        internal Vector2 m_AnchoredPosition;

        internal RectTransform() { }

        bool IsScreenCanvas => m_Parent == null && m_GameObject != null && m_GameObject.GetComponent<Canvas>() != null;
        // The parent's rect in the parent's local space (zero at the origin when there is no RectTransform parent).
        Rect ParentRect => m_Parent is RectTransform p ? p.rect : new Rect(0, 0, 0, 0);
        Vector2 AnchorReference
        {
            get
            {
                Rect pr = ParentRect;
                return new Vector2(pr.x + pr.width * (m_AnchorMin.x + (m_AnchorMax.x - m_AnchorMin.x) * m_Pivot.x),
                                   pr.y + pr.height * (m_AnchorMin.y + (m_AnchorMax.y - m_AnchorMin.y) * m_Pivot.y));
            }
        }
        internal override Vector3 GetLocalPosition()
        {
            if (IsScreenCanvas) return new Vector3(Screen.width / 2f, Screen.height / 2f, m_LocalPosition.z);
            Vector2 p = AnchorReference + m_AnchoredPosition;
            return new Vector3(p.x, p.y, m_LocalPosition.z);
        }
        internal override void SetLocalPosition(Vector3 v)
        {
            m_LocalPosition.z = v.z;
            if (IsScreenCanvas) return;
            m_AnchoredPosition = new Vector2(v.x, v.y) - AnchorReference;
        }

        public Rect rect
        {
            get
            {
                Vector2 size;
                if (IsScreenCanvas) size = new Vector2(Screen.width, Screen.height);
                else
                {
                    Rect pr = ParentRect;
                    size = new Vector2(pr.width * (m_AnchorMax.x - m_AnchorMin.x) + m_SizeDelta.x, pr.height * (m_AnchorMax.y - m_AnchorMin.y) + m_SizeDelta.y);
                }
                return new Rect(-m_Pivot.x * size.x, -m_Pivot.y * size.y, size.x, size.y);
            }
        }
        public Vector2 anchorMin { get => m_AnchorMin; set => m_AnchorMin = value; }
        public Vector2 anchorMax { get => m_AnchorMax; set => m_AnchorMax = value; }
        public Vector2 sizeDelta { get => IsScreenCanvas ? new Vector2(Screen.width, Screen.height) : m_SizeDelta; set => m_SizeDelta = value; }
        public Vector2 anchoredPosition { get => m_AnchoredPosition; set => m_AnchoredPosition = value; }
    }

    public sealed class RectTransformUtility
    {
        RectTransformUtility() { }

        // Cameras map screen <-> world as identity, so the screen point is a world point.
        public static bool ScreenPointToLocalPointInRectangle(RectTransform rect, Vector2 screenPoint, Camera cam, out Vector2 localPoint)
        {
            localPoint = rect.InverseTransformPoint(new Vector3(screenPoint.x, screenPoint.y, 0));
            // Always returns true here, while Unity returns false when the ray from the screen
            // point misses the rectangle's plane.
            return true;
        }
        public static bool RectangleContainsScreenPoint(RectTransform rect, Vector2 screenPoint) => RectangleContainsScreenPoint(rect, screenPoint, null);
        public static bool RectangleContainsScreenPoint(RectTransform rect, Vector2 screenPoint, Camera cam)
        {
            ScreenPointToLocalPointInRectangle(rect, screenPoint, cam, out Vector2 local);
            return rect.rect.Contains(local);
        }
    }
}
