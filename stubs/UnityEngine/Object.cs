/* Part of the stand-in for the Unity engine: UnityEngine.Object (Unity's null semantics for destroyed
   objects, Instantiate, Destroy), the attributes and UnityException. */
using System;

namespace UnityEngine
{
    public class Object
    {
        [NonSerialized] internal string m_Name = "";
        [NonSerialized] internal bool m_Destroyed;
        [NonSerialized] readonly int m_InstanceID = ++s_NextID;
        static int s_NextID;

        public string name { get => GetName(); set => SetName(value); }
        internal virtual string GetName() => m_Name;
        internal virtual void SetName(string value) => m_Name = value;
        public int GetInstanceID() => m_InstanceID;

        static bool IsNull(Object o) => ReferenceEquals(o, null) || o.m_Destroyed;
        public static bool operator ==(Object x, Object y)
        {
            bool xn = IsNull(x), yn = IsNull(y);
            if (xn || yn) return xn && yn;
            return ReferenceEquals(x, y);
        }
        public static bool operator !=(Object x, Object y) => !(x == y);
        public static implicit operator bool(Object exists) => !IsNull(exists);
        public override bool Equals(object other) => other is Object o ? this == o : other == null && m_Destroyed;
        public override int GetHashCode() => m_InstanceID;
        public override string ToString() => m_Destroyed ? "null" : name + " (" + GetType().FullName + ")";

        public static T Instantiate<T>(T original) where T : Object => (T)Clone.Instantiate(original, null, false, true);
        public static T Instantiate<T>(T original, Transform parent) where T : Object => (T)Clone.Instantiate(original, parent, false, false);

        public static void Destroy(Object obj) => Destroy(obj, 0);
        public static void Destroy(Object obj, float t)
        {
            if (IsNull(obj)) return;
            Runtime.s_PendingDestroy.Add((obj, Time.time + t));
        }
        internal virtual void DestroyNow() => m_Destroyed = true;
        /// <summary>
        /// Empty in this stub, so the call has no effect, whereas Unity keeps the target (or its
        /// root game object) alive when a new scene loads.
        /// </summary>
        public static void DontDestroyOnLoad(Object target) { }

        public static T FindObjectOfType<T>() where T : Object
        {
            foreach (GameObject go in Runtime.AllSceneObjects())
                foreach (Component c in go.m_Components)
                    if (c is T t && go.activeInHierarchy) return t;
            return null;
        }
        internal virtual Object CloneAsset()
        {
            Object o = (Object)MemberwiseClone();
            o.m_Name = m_Name + "(Clone)";
            return o;
        }
    }

    public class UnityException : Exception { }

    [AttributeUsage(AttributeTargets.Field, Inherited = true, AllowMultiple = false)]
    public abstract class PropertyAttribute : Attribute { }

    [AttributeUsage(AttributeTargets.Field, Inherited = true, AllowMultiple = true)]
    public class HeaderAttribute : PropertyAttribute
    {
        public readonly string header;
        public HeaderAttribute(string header) { this.header = header; }
    }

    [AttributeUsage(AttributeTargets.Field, Inherited = true, AllowMultiple = false)]
    public class TooltipAttribute : PropertyAttribute
    {
        public readonly string tooltip;
        public TooltipAttribute(string tooltip) { this.tooltip = tooltip; }
    }


    [AttributeUsage(AttributeTargets.Field)]
    public sealed class SerializeField : Attribute { }
}
