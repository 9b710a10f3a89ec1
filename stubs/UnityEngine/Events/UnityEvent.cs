/* Part of the stand-in for the Unity engine: UnityEngine.Events — UnityAction and UnityEvent with
   runtime listeners and persistent calls (as wired in the editor; stand-in: AddPersistentListener),
   which are invoked by reflection on live targets and re-pointed by Instantiate. */
using System;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine.Events
{
    public delegate void UnityAction();

    [Serializable]
    internal class PersistentCall
    {
        public Object m_Target;
        public string m_MethodName;
        public object m_Argument;
    }

    [Serializable]
    public abstract class UnityEventBase
    {
        [SerializeField] internal List<PersistentCall> m_PersistentCalls = new List<PersistentCall>();

        public void AddPersistentListener(Object target, string methodName, object argument = null) =>
            m_PersistentCalls.Add(new PersistentCall { m_Target = target, m_MethodName = methodName, m_Argument = argument });

        // Persistent calls first (0 or 1 argument: the stored one, else the dynamic one), as Unity does.
        internal void InvokePersistent(object dynamicArg, bool hasDynamic)
        {
            foreach (PersistentCall call in m_PersistentCalls.ToArray())
            {
                if (call.m_Target == null || string.IsNullOrEmpty(call.m_MethodName)) continue;
                object arg = call.m_Argument ?? (hasDynamic ? dynamicArg : null);
                bool withArg = call.m_Argument != null || hasDynamic;
                MethodInfo m = Find(call.m_Target.GetType(), call.m_MethodName, withArg ? arg : null, withArg && arg == null);
                if (m == null) { Debug.LogError("Method " + call.m_MethodName + " not found on " + call.m_Target); continue; }
                try { m.Invoke(call.m_Target, m.GetParameters().Length == 0 ? null : new[] { arg }); }
                catch (TargetInvocationException e) { Runtime.Rethrow(e); }
            }
        }
        /// <summary>
        /// Here the overload is picked by the runtime type of the argument, with a parameterless
        /// overload as fallback. Unity binds a persistent call from its stored listener mode and
        /// argument type.
        /// </summary>
        static MethodInfo Find(Type type, string name, object arg, bool nullArg)
        {
            MethodInfo none = null;
            for (Type t = type; t != null; t = t.BaseType)
                foreach (MethodInfo m in t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                {
                    if (m.Name != name || m.IsGenericMethodDefinition) continue;
                    ParameterInfo[] ps = m.GetParameters();
                    if (ps.Length == 1 && (arg != null ? ps[0].ParameterType.IsInstanceOfType(arg) : nullArg && !ps[0].ParameterType.IsValueType)) return m;
                    if (ps.Length == 0 && none == null) none = m;
                }
            return none;
        }
    }

    [Serializable]
    public class UnityEvent : UnityEventBase
    {
        [NonSerialized] List<UnityAction> m_Calls = new List<UnityAction>();

        public UnityEvent() { }
        /// <summary>
        /// RemoveListener and RemoveAllListeners are not provided here, unlike Unity's UnityEvent.
        /// </summary>
        public void AddListener(UnityAction call) => (m_Calls ??= new List<UnityAction>()).Add(call);
        public void Invoke()
        {
            InvokePersistent(null, false);
            if (m_Calls != null) foreach (UnityAction a in m_Calls.ToArray()) a();
        }
    }
}
