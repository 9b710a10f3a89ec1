/* Part of the stand-in for the Unity engine: GameObject (components, activation, tag, messages by
   name). Scene membership: a root made with `new GameObject` is in the scene; prefab roots made by
   Build.Prefab are not and receive no messages. */
using System;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
    public enum SendMessageOptions { RequireReceiver = 0 }

    public sealed class GameObject : Object
    {
        internal readonly List<Component> m_Components = new List<Component>();
        internal Transform m_Transform;
        internal bool m_ActiveSelf = true;
        internal bool m_InScene;     // meaningful on roots: the hierarchy is in the scene (not a prefab asset)
        internal bool m_Loading;     // built by Build in the scene: messages wait for the next Host.Frame
        string m_Tag = "Untagged";

        public GameObject(string name) : this(name, false, true) { }
        public GameObject(string name, params Type[] components) : this(name, false, true)
        {
            foreach (Type t in components) AddComponent(t);
        }
        internal GameObject(string name, bool rect, bool inScene)
        {
            m_Name = name;
            m_Transform = rect ? new RectTransform() : new Transform();
            m_Transform.m_GameObject = this;
            m_Components.Add(m_Transform);
            m_InScene = inScene;
            if (inScene) Runtime.s_Roots.Add(this);
        }

        public Transform transform => m_Transform;
        /// <summary>
        /// Any string is accepted, and null becomes "Untagged". Unity throws when the tag is not
        /// defined in the Tag Manager.
        /// </summary>
        public string tag { get => m_Tag; set => m_Tag = value ?? "Untagged"; }
        /// <summary>
        /// Any value is stored. Unity reports an error for a layer outside 0 to 31.
        /// </summary>
        public int layer { get; set; }
        public bool CompareTag(string tag) => m_Tag == tag;
        public bool activeSelf => m_ActiveSelf;
        public bool activeInHierarchy
        {
            get
            {
                for (Transform t = m_Transform; t != null; t = t.m_Parent)
                    if (!t.m_GameObject.m_ActiveSelf) return false;
                return true;
            }
        }

        // Active in the scene and not held back by a pending scene load: messages are delivered.
        internal bool IsLive
        {
            get
            {
                if (m_Destroyed) return false;
                Transform t = m_Transform;
                while (true)
                {
                    GameObject g = t.m_GameObject;
                    if (!g.m_ActiveSelf || g.m_Loading) return false;
                    if (t.m_Parent == null) return g.m_InScene;
                    t = t.m_Parent;
                }
            }
        }
        internal bool InScene
        {
            get { Transform t = m_Transform; while (t.m_Parent != null) t = t.m_Parent; return t.m_GameObject.m_InScene; }
        }

        public void SetActive(bool value)
        {
            if (m_Destroyed || m_ActiveSelf == value) return;
            m_ActiveSelf = value;
            Runtime.Refresh(this);
        }

        public Component GetComponent(Type type)
        {
            foreach (Component c in m_Components) if (type.IsInstanceOfType(c)) return c;
            return null;
        }
        public T GetComponent<T>()
        {
            foreach (Component c in m_Components) if (c is T t) return t;
            return default;
        }
        public T[] GetComponents<T>()
        {
            var list = new List<T>();
            foreach (Component c in m_Components) if (c is T t) list.Add(t);
            return list.ToArray();
        }
        public T GetComponentInParent<T>()
        {
            for (Transform t = m_Transform; t != null; t = t.m_Parent)
            {
                T c = t.m_GameObject.GetComponent<T>();
                if (c != null) return c;
            }
            return default;
        }

        public T AddComponent<T>() where T : Component => (T)AddComponent(typeof(T));
        public Component AddComponent(Type componentType)
        {
            if (componentType == typeof(RectTransform) || componentType == typeof(Transform))
            {
                if (componentType == typeof(RectTransform) && !(m_Transform is RectTransform)) m_Transform.ReplaceWithRect();
                return m_Transform;
            }
            if (componentType.IsAbstract || !typeof(Component).IsAssignableFrom(componentType))
                throw new ArgumentException("AddComponent: " + componentType + " is not a component type");
            // RequireComponent and DisallowMultipleComponent attributes on the type are not
            // honoured here. Unity adds required components first and refuses a second instance of
            // a disallowed one.
            Component c = (Component)Activator.CreateInstance(componentType, true);
            c.m_GameObject = this;
            m_Components.Add(c);
            if (c is MonoBehaviour mb) Runtime.RefreshBehaviour(mb, IsLive);
            return c;
        }

        public void SendMessage(string methodName, object value, SendMessageOptions options)
        {
            if (m_Destroyed || !activeInHierarchy) return;
            bool received = false;
            foreach (Component c in m_Components.ToArray())
            {
                if (!(c is MonoBehaviour mb) || c.m_Destroyed) continue;
                MethodInfo m = Runtime.FindMethod(c.GetType(), methodName, value);
                if (m == null) continue;
                received = true;
                Runtime.Call(mb, m, m.GetParameters().Length == 0 ? null : new[] { value });
            }
            if (!received && options == SendMessageOptions.RequireReceiver)
                Debug.LogError("SendMessage " + methodName + " has no receiver!");
        }

        internal override void DestroyNow() => Runtime.DestroyGameObject(this);
    }
}
