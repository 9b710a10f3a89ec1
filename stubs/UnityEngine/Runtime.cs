/* Part of the stand-in for the Unity engine: the player loop's inner parts (scene roots, message
   delivery by reflection, activation, destruction, Invoke timers and coroutines). Host.cs drives it. */
using System;
using System.Collections.Generic;
using System.Reflection;
using System.Runtime.ExceptionServices;

namespace UnityEngine
{
    internal static class Runtime
    {
        internal class InvokeEntry { public MonoBehaviour owner; public string method; public float due; }

        internal static readonly List<GameObject> s_Roots = new List<GameObject>();
        internal static readonly List<GameObject> s_Loading = new List<GameObject>();
        internal static readonly List<(Object obj, float time)> s_PendingDestroy = new List<(Object, float)>();
        internal static readonly List<InvokeEntry> s_Invokes = new List<InvokeEntry>();
        internal static readonly List<Coroutine> s_Coroutines = new List<Coroutine>();
        internal static readonly List<(Collider2D a, Collider2D b)> s_Overlaps = new List<(Collider2D, Collider2D)>();

        // ---- scene traversal (depth-first, hierarchy order = draw order)
        internal static List<GameObject> AllSceneObjects()
        {
            var list = new List<GameObject>();
            foreach (GameObject root in s_Roots.ToArray()) Collect(root.m_Transform, list, false);
            return list;
        }
        static void Collect(Transform t, List<GameObject> list, bool liveOnly)
        {
            GameObject go = t.m_GameObject;
            if (liveOnly && (!go.m_ActiveSelf || go.m_Loading)) return;
            list.Add(go);
            foreach (Transform c in t.m_Children) Collect(c, list, liveOnly);
        }
        internal static List<GameObject> LiveObjects()
        {
            var list = new List<GameObject>();
            foreach (GameObject root in s_Roots.ToArray()) if (root.m_InScene) Collect(root.m_Transform, list, true);
            return list;
        }
        internal static List<MonoBehaviour> LiveBehaviours(bool enabledOnly)
        {
            var list = new List<MonoBehaviour>();
            foreach (GameObject go in LiveObjects())
                foreach (Component c in go.m_Components)
                    if (c is MonoBehaviour mb && (!enabledOnly || mb.m_Enabled)) list.Add(mb);
            return list;
        }

        // ---- reflection
        static readonly Dictionary<(Type, string, Type), MethodInfo> s_Methods = new Dictionary<(Type, string, Type), MethodInfo>();

        // A method named `name` on the type or its bases (any access); with one argument of the value's
        // type if there is one, else without arguments.
        internal static MethodInfo FindMethod(Type type, string name, object value) => FindMethod(type, name, value?.GetType() ?? typeof(void));
        internal static MethodInfo FindMethod(Type type, string name, Type argType)
        {
            var key = (type, name, argType);
            if (s_Methods.TryGetValue(key, out MethodInfo found)) return found;
            MethodInfo none = null, one = null;
            for (Type t = type; t != null && t != typeof(MonoBehaviour) && one == null; t = t.BaseType)
                foreach (MethodInfo m in t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                {
                    if (m.Name != name || m.IsGenericMethodDefinition) continue;
                    ParameterInfo[] ps = m.GetParameters();
                    if (ps.Length == 0) { if (none == null) none = m; }
                    else if (ps.Length == 1 && argType != typeof(void) && ps[0].ParameterType.IsAssignableFrom(argType)) { one = m; break; }
                }
            found = one ?? none;
            s_Methods[key] = found;
            return found;
        }

        internal static void Call(MonoBehaviour mb, MethodInfo m, object[] args)
        {
            try { m.Invoke(mb, args); }
            catch (TargetInvocationException e) { Debug.LogException(e.InnerException); }
            catch (Exception e) { Debug.LogException(e); }
        }
        internal static void Send(MonoBehaviour mb, string message)
        {
            MethodInfo m = FindMethod(mb.GetType(), message, typeof(void));
            if (m != null && m.GetParameters().Length == 0) Call(mb, m, null);
        }
        internal static void Send(MonoBehaviour mb, string message, object arg, Type argType)
        {
            MethodInfo m = FindMethod(mb.GetType(), message, argType);
            if (m != null && m.GetParameters().Length == 1) Call(mb, m, new[] { arg });
        }
        internal static void Rethrow(TargetInvocationException e) => ExceptionDispatchInfo.Capture(e.InnerException).Throw();

        // ---- activation: Awake, OnEnable, OnDisable as the live state changes
        internal static void Refresh(GameObject go)
        {
            if (go.m_Destroyed) return;
            RefreshTree(go.m_Transform, go.IsLive);
        }
        static void RefreshTree(Transform t, bool live)
        {
            GameObject go = t.m_GameObject;
            foreach (Component c in go.m_Components.ToArray())
                if (c is MonoBehaviour mb && mb.m_GameObject == go) RefreshBehaviour(mb, live && go.m_ActiveSelf && !go.m_Destroyed);
            foreach (Transform child in t.m_Children.ToArray())
                if (child.m_Parent == t) RefreshTree(child, live && child.m_GameObject.m_ActiveSelf && !child.m_GameObject.m_Loading);
        }
        internal static void RefreshBehaviour(MonoBehaviour mb, bool live)
        {
            if (mb.m_Destroyed) return;
            if (live && !mb.m_Awoken)
            {
                mb.m_Awoken = true;
                Send(mb, "Awake");
                if (mb.m_Destroyed) return;
                live = mb.m_GameObject.IsLive;
            }
            bool on = live && mb.m_Enabled;
            if (on && !mb.m_OnEnableSent) { mb.m_OnEnableSent = true; Send(mb, "OnEnable"); }
            else if (!on && mb.m_OnEnableSent) { mb.m_OnEnableSent = false; Send(mb, "OnDisable"); }
            if (!live) foreach (Coroutine c in s_Coroutines) if (c.m_Owner == (object)mb) c.m_Done = true;
        }

        // ---- destruction
        internal static void DestroyGameObject(GameObject go)
        {
            if (go.m_Destroyed) return;
            var all = new List<GameObject>();
            Collect(go.m_Transform, all, false);
            foreach (GameObject g in all)
                foreach (Component c in g.m_Components.ToArray())
                    if (c is MonoBehaviour mb) EndBehaviour(mb);
            go.m_Transform.Detach();
            foreach (GameObject g in all)
            {
                g.m_Destroyed = true;
                foreach (Component c in g.m_Components) c.m_Destroyed = true;
            }
            s_Overlaps.RemoveAll(o => o.a.m_Destroyed || o.b.m_Destroyed);
        }
        internal static void DestroyComponent(Component c)
        {
            if (c.m_Destroyed) return;
            if (c is MonoBehaviour mb) EndBehaviour(mb);
            c.m_Destroyed = true;
            c.m_GameObject?.m_Components.Remove(c);
            s_Overlaps.RemoveAll(o => o.a.m_Destroyed || o.b.m_Destroyed);
        }
        static void EndBehaviour(MonoBehaviour mb)
        {
            if (mb.m_OnEnableSent) { mb.m_OnEnableSent = false; Send(mb, "OnDisable"); }
            if (mb.m_Awoken) Send(mb, "OnDestroy");
            foreach (Coroutine c in s_Coroutines) if (c.m_Owner == (object)mb) c.m_Done = true;
            s_Invokes.RemoveAll(e => e.owner == (object)mb);
        }

        // ---- frame phases
        internal static void FinishLoading()
        {
            if (s_Loading.Count == 0) return;
            GameObject[] loading = s_Loading.ToArray();
            s_Loading.Clear();
            foreach (GameObject go in loading) go.m_Loading = false;
            foreach (GameObject go in LiveObjects())
                foreach (Component c in go.m_Components.ToArray())
                    if (c is MonoBehaviour mb && (!mb.m_Awoken || (mb.m_Enabled && !mb.m_OnEnableSent))) RefreshBehaviour(mb, go.IsLive);
        }
        internal static void StartPhase()
        {
            for (int pass = 0; pass < 10; pass++)
            {
                bool any = false;
                foreach (MonoBehaviour mb in LiveBehaviours(true))
                {
                    if (mb.m_Started || mb.m_Destroyed || !mb.m_Enabled || !mb.m_GameObject.IsLive) continue;
                    mb.m_Started = any = true;
                    Send(mb, "Start");
                }
                if (!any) break;
            }
        }
        internal static void UpdatePhase(string message)
        {
            foreach (MonoBehaviour mb in LiveBehaviours(true))
                if (mb.m_Started && !mb.m_Destroyed && mb.m_Enabled && mb.m_GameObject.IsLive) Send(mb, message);
        }
        internal static void TriggerStay()
        {
            foreach (var (a, b) in s_Overlaps.ToArray())
            {
                if (!a.isActiveAndEnabled || !b.isActiveAndEnabled) continue;
                SendTrigger(a, "OnTriggerStay2D", b);
                SendTrigger(b, "OnTriggerStay2D", a);
            }
        }
        internal static void SendTrigger(Collider2D self, string message, Collider2D other)
        {
            if (self.m_Destroyed || !self.m_GameObject.IsLive) return;
            foreach (Component c in self.m_GameObject.m_Components.ToArray())
                if (c is MonoBehaviour mb && !mb.m_Destroyed) Send(mb, message, other, typeof(Collider2D));
        }
        internal static void CoroutinePhase()
        {
            foreach (Coroutine c in s_Coroutines.ToArray())
            {
                if (c.m_Done) continue;
                MonoBehaviour o = c.m_Owner;
                if (o.m_Destroyed || !o.m_GameObject.activeInHierarchy) { c.m_Done = true; continue; }
                if (c.Ready) c.Step();
            }
            s_Coroutines.RemoveAll(c => c.m_Done);
        }
        internal static void InvokePhase()
        {
            foreach (InvokeEntry e in s_Invokes.ToArray())
            {
                if (!s_Invokes.Contains(e) || e.due > Time.time) continue;
                if (e.owner.m_Destroyed) { s_Invokes.Remove(e); continue; }
                s_Invokes.Remove(e);
                MethodInfo m = FindMethod(e.owner.GetType(), e.method, typeof(void));
                if (m == null || m.GetParameters().Length != 0) Debug.LogError("Trying to Invoke method: " + e.owner.GetType().Name + "." + e.method + " couldn't be called.");
                else Call(e.owner, m, null);
            }
        }
        internal static void GUIPhase()
        {
            GUI.BeginPass();
            foreach (MonoBehaviour mb in LiveBehaviours(true))
                if (mb.m_Started && !mb.m_Destroyed && mb.m_Enabled && mb.m_GameObject.IsLive) Send(mb, "OnGUI");
            GUI.EndPass();
        }
        internal static void DestroyPhase()
        {
            foreach (var entry in s_PendingDestroy.ToArray())
            {
                if (entry.time > Time.time) continue;
                s_PendingDestroy.Remove(entry);
                if (!entry.obj.m_Destroyed) entry.obj.DestroyNow();
            }
        }
    }
}
