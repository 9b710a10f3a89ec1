/* Part of the stand-in for the Unity engine: MonoBehaviour (Invoke by name, coroutines), the yield
   instructions and Coroutine. The messages themselves are delivered by Runtime (Host.cs). */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
    public class MonoBehaviour : Behaviour
    {
        [NonSerialized] internal bool m_Awoken;
        [NonSerialized] internal bool m_Started;
        [NonSerialized] internal bool m_OnEnableSent;

        // ---- Invoke
        public void Invoke(string methodName, float time) => Runtime.s_Invokes.Add(new Runtime.InvokeEntry { owner = this, method = methodName, due = Time.time + time });

        // ---- coroutines
        public Coroutine StartCoroutine(IEnumerator routine) => StartCoroutine(routine, null);
        public Coroutine StartCoroutine(string methodName) => StartCoroutine(methodName, null);
        public Coroutine StartCoroutine(string methodName, object value)
        {
            MethodInfo m = Runtime.FindMethod(GetType(), methodName, value);
            if (m == null || !typeof(IEnumerator).IsAssignableFrom(m.ReturnType))
            {
                Debug.LogError("Coroutine '" + methodName + "' couldn't be started!");
                return null;
            }
            var routine = (IEnumerator)m.Invoke(this, m.GetParameters().Length == 0 ? null : new[] { value });
            return StartCoroutine(routine, methodName);
        }
        Coroutine StartCoroutine(IEnumerator routine, string methodName)
        {
            if (routine == null) throw new NullReferenceException("routine is null");
            if (m_GameObject == null || !m_GameObject.activeInHierarchy)
            {
                Debug.LogError("Coroutine couldn't be started because the the game object '" + name + "' is inactive!");
                return null;
            }
            var c = new Coroutine { m_Owner = this, m_MethodName = methodName };
            c.m_Stack.Push(routine);
            Runtime.s_Coroutines.Add(c);
            c.Step();
            return c;
        }
        public void StopCoroutine(string methodName)
        {
            foreach (Coroutine c in Runtime.s_Coroutines) if (c.m_Owner == (object)this && c.m_MethodName == methodName) c.m_Done = true;
        }
    }

    public class YieldInstruction { }

    public sealed class WaitForSeconds : YieldInstruction
    {
        internal float m_Seconds;
        public WaitForSeconds(float seconds) { m_Seconds = seconds; }
    }

    public sealed class Coroutine : YieldInstruction
    {
        internal MonoBehaviour m_Owner;
        internal string m_MethodName;
        internal readonly Stack<IEnumerator> m_Stack = new Stack<IEnumerator>();
        internal bool m_Done;
        internal int m_MinFrame;          // resumes no earlier than this frame
        internal float m_WaitScaled = float.NegativeInfinity;
        internal Coroutine m_WaitFor;

        internal Coroutine() { }

        internal bool Ready =>
            Time.frameCount >= m_MinFrame && Time.time >= m_WaitScaled
            && (m_WaitFor == null || m_WaitFor.m_Done);

        // Runs the routine until its next yield, which sets the wait condition.
        internal void Step()
        {
            m_WaitFor = null;
            m_WaitScaled = float.NegativeInfinity;
            while (!m_Done)
            {
                IEnumerator top = m_Stack.Peek();
                bool more;
                try { more = top.MoveNext(); }
                catch (Exception e) { m_Done = true; Debug.LogException(e); return; }
                if (!more)
                {
                    m_Stack.Pop();
                    if (m_Stack.Count == 0) { m_Done = true; return; }
                    continue;
                }
                object y = top.Current;
                m_MinFrame = Time.frameCount + 1;
                switch (y)
                {
                    case WaitForSeconds w: m_WaitScaled = Time.time + w.m_Seconds; return;
                    case Coroutine c: m_WaitFor = c; return;
                    case IEnumerator e: m_Stack.Push(e); continue;
                    default: return;
                }
            }
        }
    }
}
