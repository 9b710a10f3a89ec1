/* Part of the stand-in for DOTween (DG.Tweening): the DOTween manager (the list of running tweens, the
   hidden "[DOTween]" object whose Update ticks them, control by target) and the settings and control
   extension methods (TweenSettingsExtensions, TweenExtensions). */
using System;
using System.Collections.Generic;
using UnityEngine;

namespace DG.Tweening
{
    public static class DOTween
    {
        internal static readonly List<Tween> s_Tweens = new List<Tween>();
        static DOTweenComponent s_Driver;

        public static Sequence Sequence()
        {
            return Add(new Sequence(), null, 0f);
        }

        // Registers a new tween; it starts at the next tick. A zero-length tweener shows its end value at once.
        internal static T Add<T>(T t, object target, float duration) where T : Tween
        {
            if (s_Driver == null)
            {
                GameObject go = new GameObject("[DOTween]");
                s_Driver = go.AddComponent<DOTweenComponent>();
                UnityEngine.Object.DontDestroyOnLoad(go);
            }
            t.m_Target = target;
            t.m_Duration = Math.Max(0f, duration);
            s_Tweens.Add(t);
            if (t.m_Duration == 0f && t is Tweener) { t.m_Started = true; t.Startup(); t.Apply(1f, 0, false); }
            return t;
        }

        internal static void Update()
        {
            foreach (Tween t in s_Tweens.ToArray())
            {
                if (t.m_Killed || !t.m_Playing) continue;
                if (t.Dead) { t.Kill(); continue; }
                try { t.Tick(t.m_Independent ? Time.unscaledDeltaTime : Time.deltaTime); }
                catch (Exception e) { Debug.LogException(e); }   // a failing callback does not stop the other tweens
            }
        }

        // Runs `action` on every running top-level tween whose target is `target`; returns how many.
        internal static int ForTarget(object target, Action<Tween> action)
        {
            int n = 0;
            foreach (Tween t in s_Tweens.ToArray())
            {
                if (t.m_Killed || !ReferenceEquals(t.m_Target, target)) continue;
                action(t);
                n++;
            }
            return n;
        }
    }

    internal sealed class DOTweenComponent : MonoBehaviour
    {
        void Update() { DOTween.Update(); }
    }

    public static class TweenSettingsExtensions
    {
        public static T SetEase<T>(this T t, Ease ease) where T : Tween { if (t != null) t.m_Ease = ease; return t; }
        public static T SetLoops<T>(this T t, int loops) where T : Tween { return t.SetLoops(loops, LoopType.Restart); }

        public static T SetLoops<T>(this T t, int loops, LoopType loopType) where T : Tween
        {
            if (t == null || t.m_Started) return t;
            t.m_Loops = loops < 0 ? -1 : Math.Max(1, loops);
            t.m_LoopType = loopType;
            return t;
        }

        /// <summary>
        /// Unlike DOTween, where SetAutoKill has no effect once the tween has started, this stub
        /// changes autoKill at any time.
        /// </summary>
        public static T SetAutoKill<T>(this T t, bool autoKillOnCompletion) where T : Tween { if (t != null) t.m_AutoKill = autoKillOnCompletion; return t; }
        public static T SetUpdate<T>(this T t, bool isIndependentUpdate) where T : Tween { if (t != null) t.m_Independent = isIndependentUpdate; return t; }
        public static T OnComplete<T>(this T t, TweenCallback action) where T : Tween { if (t != null) t.m_OnComplete = action; return t; }
        public static T OnRewind<T>(this T t, TweenCallback action) where T : Tween { if (t != null) t.m_OnRewind = action; return t; }

        public static Sequence Append(this Sequence s, Tween t) { if (s != null) s.Add(s.m_Duration, t); return s; }
        public static Sequence Insert(this Sequence s, float atPosition, Tween t) { if (s != null) s.Add(atPosition, t); return s; }
    }

    public static class TweenExtensions
    {
        public static T Pause<T>(this T t) where T : Tween { if (t != null) t.m_Playing = false; return t; }
        public static void PlayForward(this Tween t) { if (t == null) return; t.m_Backwards = false; t.Play(); }
        public static void PlayBackwards(this Tween t) { if (t == null) return; t.m_Backwards = true; t.Play(); }
        public static void Complete(this Tween t) { t?.Complete(true); }

        public static void Kill(this Tween t, bool complete = false)
        {
            if (t == null || t.m_Killed) return;
            if (complete) t.Complete(true);
            t.Kill();
        }
    }
}
