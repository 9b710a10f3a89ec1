/* Part of the stand-in for DOTween (DG.Tweening): the tween types (Tween, Tweener, Sequence), their
   timeline (position, loops, direction, completion and rewind), the eases and the enums. */
using System;
using System.Collections.Generic;

namespace DG.Tweening
{
    public delegate void TweenCallback();

    public enum Ease { Linear = 1, OutQuad = 6, OutBack = 27 }
    public enum LoopType { Restart = 0, Yoyo = 1, Incremental = 2 }
    public enum RotateMode { Fast = 0, FastBeyond360 = 1, WorldAxisAdd = 2, LocalAxisAdd = 3 }
    public enum ScrambleMode { None = 0 }

    public abstract class Tween
    {
        internal object m_Target;
        internal float m_Duration;          // one loop
        internal int m_Loops = 1;           // -1: infinite
        internal LoopType m_LoopType;
        internal Ease m_Ease = Ease.OutQuad;
        internal bool m_AutoKill = true, m_Playing = true, m_Backwards, m_Independent;
        internal bool m_Started, m_Complete, m_Killed;
        internal float m_Pos;               // elapsed time over all loops
        internal float m_At;                // start time inside the owning sequence
        internal Sequence m_Owner;
        internal TweenCallback m_OnComplete, m_OnRewind;

        internal abstract void Startup();
        internal abstract void Apply(float e, int increments, bool callbacks);

        internal float Full => m_Loops < 0 ? float.PositiveInfinity : m_Duration * m_Loops;
        internal float Span => m_Loops < 0 ? m_Duration : Full;
        internal bool AtStart => m_Pos <= 0 && !m_Complete;
        internal bool Dead => m_Target is UnityEngine.Object o && o == null;

        // Moves to `pos` (a negative pos means the very start, also for zero-length tweens), applies the
        // value and fires OnComplete / OnRewind when the end / start is reached.
        internal void GoTo(float pos, bool callbacks)
        {
            if (!m_Started) { m_Started = true; Startup(); }
            bool wasStart = AtStart, wasComplete = m_Complete;
            float full = Full;
            m_Complete = m_Loops >= 0 && pos >= full - 1e-5f;
            m_Pos = m_Complete ? full : Math.Clamp(pos, 0f, full);
            int loop = 0;
            float t = m_Complete ? 1f : 0f;
            if (m_Duration > 0f)
            {
                loop = (int)(m_Pos / m_Duration);
                t = (m_Pos - loop * m_Duration) / m_Duration;
                if (m_Loops >= 0 && loop >= m_Loops) { loop = m_Loops - 1; t = 1f; }
            }
            if (m_LoopType == LoopType.Yoyo && loop % 2 == 1) t = 1f - t;
            Apply(Evaluate(m_Ease, t), m_LoopType == LoopType.Incremental ? loop : 0, callbacks);
            if (!callbacks) return;
            if (m_Complete && !wasComplete && m_OnComplete != null) m_OnComplete();
            else if (AtStart && !wasStart && m_OnRewind != null) m_OnRewind();
        }

        // One frame of a top-level tween.
        internal void Tick(float dt)
        {
            if (m_Backwards)
            {
                float p = m_Pos - dt;
                GoTo(p <= 0f ? -1f : p, true);
                if (AtStart) m_Playing = false;
            }
            else
            {
                GoTo(m_Pos + dt, true);
                if (m_Complete) { if (m_AutoKill) Kill(); else m_Playing = false; }
            }
        }

        internal void Play()
        {
            if (m_Killed) return;
            m_Playing = m_Backwards ? !AtStart : !m_Complete;
        }

        internal void Complete(bool callbacks)
        {
            if (m_Killed || m_Loops < 0) return;
            if (Dead) { Kill(); return; }
            GoTo(Full, callbacks);
            if (m_Killed || m_Owner != null) return;
            if (m_AutoKill) Kill(); else m_Playing = false;
        }

        internal virtual void Kill()
        {
            m_Killed = true;
            DOTween.s_Tweens.Remove(this);
        }

        internal static float Evaluate(Ease ease, float t)
        {
            switch (ease)
            {
                case Ease.Linear: return t;
                case Ease.OutBack: { const float s = 1.70158f; t -= 1f; return t * t * ((s + 1f) * t + s) + 1f; }
                default: return -t * (t - 2f);
            }
        }
    }

    public abstract class Tweener : Tween { }

    // A tweener whose start and frame update are given as closures by the shortcuts.
    internal sealed class Tw : Tweener
    {
        internal Action m_Start;
        internal Action<float, int> m_Set;
        internal override void Startup() { m_Start?.Invoke(); }
        internal override void Apply(float e, int increments, bool callbacks) { m_Set(e, increments); }
    }

    public sealed class Sequence : Tween
    {
        internal readonly List<Tween> m_Children = new List<Tween>();
        float m_Time;

        internal Sequence() { m_Ease = Ease.Linear; }

        internal void Add(float at, Tween t)
        {
            if (t == null || t.m_Killed || t.m_Owner != null || t == this) return;
            DOTween.s_Tweens.Remove(t);
            t.m_Owner = this;
            t.m_At = at;
            m_Children.Add(t);
            m_Duration = Math.Max(m_Duration, at + t.Span);
        }

        internal override void Startup() { }

        // Children start (and read their start values) when the sequence first reaches them; they are
        // updated in order going forward and in reverse order going backward.
        internal override void Apply(float e, int increments, bool callbacks)
        {
            float time = e * m_Duration;
            bool back = time < m_Time;
            m_Time = time;
            for (int k = 0; k < m_Children.Count; k++)
            {
                Tween c = m_Children[back ? m_Children.Count - 1 - k : k];
                float lt = time - c.m_At;
                if (c.m_Killed || c.Dead || (!c.m_Started && lt < 0f)) continue;
                if (c.m_Started && ((lt <= 0f && c.AtStart) || (lt >= c.Full && c.m_Complete))) continue;
                c.GoTo(lt < 0f ? -1f : lt, callbacks);
            }
        }

        internal override void Kill()
        {
            base.Kill();
            foreach (Tween c in m_Children) c.Kill();
        }
    }
}
