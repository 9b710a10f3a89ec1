/* Part of the stand-in for DOTween (DG.Tweening): DOTweenPath (DOTween Pro), a component set up in the
   inspector that moves its RectTransform's anchoredPosition through the waypoints in straight segments
   at an even speed; it plays from Start when autoPlay is set, and DOPlay/DOPause resume and pause it.
   The placeholder types of the namespaces that are only imported are here too. */
using System;
using System.Collections.Generic;
using UnityEngine;

namespace DG.Tweening
{
    public class DOTweenPath : MonoBehaviour
    {
        public float duration = 1f;
        public int loops = 1;
        public LoopType loopType = LoopType.Restart;
        public bool relative;
        public bool autoPlay = true;
        public List<Vector3> wps = new List<Vector3>();

        Tween m_Tween;

        void Start() { Get(); }

        public void DOPlay() { Get().Play(); }
        public void DOPause() { Get().Pause(); }

        Tween Get()
        {
            if (m_Tween != null) return m_Tween;
            RectTransform rt = (RectTransform)transform;
            Vector2[] p = null;
            float[] at = null;
            Tw t = new Tw();
            t.m_Start = () =>
            {
                Vector2 a = rt.anchoredPosition;
                p = new Vector2[wps.Count + 1];
                at = new float[p.Length];
                p[0] = a;
                for (int i = 0; i < wps.Count; i++)
                {
                    p[i + 1] = relative ? new Vector2(a.x + wps[i].x, a.y + wps[i].y) : (Vector2)wps[i];
                    at[i + 1] = at[i] + Vector2.Distance(p[i], p[i + 1]);
                }
            };
            t.m_Set = (e, n) =>
            {
                float len = at[at.Length - 1], s = e * len;
                int i = 1;
                while (i < p.Length - 1 && at[i] < s) i++;
                Vector2 v = p[Math.Min(i, p.Length - 1)];
                if (i < p.Length && at[i] > at[i - 1])
                {
                    float k = Math.Clamp((s - at[i - 1]) / (at[i] - at[i - 1]), 0f, 1f);
                    v = new Vector2(p[i - 1].x + (p[i].x - p[i - 1].x) * k, p[i - 1].y + (p[i].y - p[i - 1].y) * k);
                }
                Vector2 shift = p[p.Length - 1] - p[0];
                rt.anchoredPosition = new Vector2(v.x + shift.x * n, v.y + shift.y * n);
            };
            m_Tween = DOTween.Add(t, this, duration).SetEase(Ease.Linear).SetLoops(loops, loopType).SetAutoKill(false);
            if (!autoPlay) m_Tween.Pause();
            return m_Tween;
        }
    }
}

namespace DG.Tweening.Core
{
    internal static class CorePlaceholder { }
}

namespace DG.Tweening.Plugins.Options
{
    internal static class OptionsPlaceholder { }
}
