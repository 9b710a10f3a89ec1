/* Part of the stand-in for DOTween (DG.Tweening): the shortcut extension methods that create tweens on
   Unity objects (ShortcutExtensions: Transform, Material and control by target; ShortcutExtensions46:
   the uGUI ones, as in DOTween before 1.2) and the value helpers they share. */
using System;
using UnityEngine;
using UnityEngine.UI;

namespace DG.Tweening
{
    public static class ShortcutExtensions
    {
        public static Tweener DOMove(this Transform target, Vector3 endValue, float duration, bool snapping = false)
        {
            return To(target, () => target.position, v => target.position = v, a => endValue, duration, null, snapping);
        }

        public static Tweener DOScale(this Transform target, Vector3 endValue, float duration)
        {
            return To(target, () => target.localScale, v => target.localScale = v, a => endValue, duration);
        }

        public static Tweener DORotate(this Transform target, Vector3 endValue, float duration, RotateMode mode = RotateMode.Fast)
        {
            return To(target, () => target.eulerAngles, v => target.eulerAngles = v, a => RotateEnd(a, endValue, mode), duration);
        }

        public static Tweener DOLocalRotate(this Transform target, Vector3 endValue, float duration, RotateMode mode = RotateMode.Fast)
        {
            return To(target, () => target.localEulerAngles, v => target.localEulerAngles = v, a => RotateEnd(a, endValue, mode), duration);
        }

        public static Sequence DOLocalJump(this Transform target, Vector3 endValue, float jumpPower, int numJumps, float duration, bool snapping = false)
        {
            return Jump(target, () => target.localPosition, v => target.localPosition = v, endValue, jumpPower, numJumps, duration, snapping);
        }

        public static Tweener DOPunchRotation(this Transform target, Vector3 punch, float duration, int vibrato = 10, float elasticity = 1f)
        {
            return To(target, () => target.localEulerAngles, v => target.localEulerAngles = v, a => a, duration,
                e => Scale(punch, Punch(e, vibrato, elasticity)));
        }

        // Shakes along `strength`, fading out when asked, and ends on the start position.
        public static Tweener DOShakePosition(this Transform target, float duration, Vector3 strength, int vibrato = 10, float randomness = 90f, bool snapping = false, bool fadeOut = true)
        {
            // The randomness argument is ignored here: the offset is a sine along strength,
            // running vibrato times duration cycles. DOTween instead shakes in random directions
            // shaped by randomness.
            float shakes = Math.Max(1f, vibrato * duration);
            return To(target, () => target.localPosition, v => target.localPosition = v, a => a, duration,
                e => Scale(strength, (float)Math.Sin(e * Math.PI * 2.0 * shakes) * (fadeOut ? 1f - e : 1f)), snapping);
        }

        public static Tweener DOFloat(this Material target, float endValue, string property, float duration)
        {
            return To(target, () => new Vector3(target.GetFloat(property), 0f, 0f), v => target.SetFloat(property, v.x), a => new Vector3(endValue, 0f, 0f), duration);
        }

        public static int DOComplete(this Component target, bool withCallbacks = false) { return DOTween.ForTarget(target, t => t.Complete(withCallbacks)); }
        public static int DOKill(this Component target, bool complete = false) { return DOTween.ForTarget(target, t => t.Kill(complete)); }
        public static int DOPause(this Component target) { return DOTween.ForTarget(target, t => t.Pause()); }
        public static int DOPlay(this Component target) { return DOTween.ForTarget(target, t => t.Play()); }
        public static int DOPlayForward(this Component target) { return DOTween.ForTarget(target, t => t.PlayForward()); }

        // A tweener from the value read at start `a` to end(a), plus an optional wave(e) added on top.
        internal static Tweener To(object target, Func<Vector3> get, Action<Vector3> set, Func<Vector3, Vector3> end, float duration,
            Func<float, Vector3> wave = null, bool snapping = false)
        {
            Vector3 a = default(Vector3), d = default(Vector3);
            Tw t = new Tw();
            t.m_Start = () => { a = get(); Vector3 b = end(a); d = new Vector3(b.x - a.x, b.y - a.y, b.z - a.z); };
            t.m_Set = (e, n) =>
            {
                Vector3 w = wave == null ? default(Vector3) : wave(e);
                float k = e + n;
                Vector3 v = new Vector3(a.x + d.x * k + w.x, a.y + d.y * k + w.y, a.z + d.z * k + w.z);
                if (snapping) v = new Vector3((float)Math.Round(v.x), (float)Math.Round(v.y), (float)Math.Round(v.z));
                set(v);
            };
            return DOTween.Add(t, target, duration);
        }

        // A sequence holding one linear tweener that moves to endValue with numJumps arcs of jumpPower in y.
        internal static Sequence Jump(object target, Func<Vector3> get, Action<Vector3> set, Vector3 endValue, float jumpPower, int numJumps, float duration, bool snapping)
        {
            Sequence s = DOTween.Sequence();
            s.m_Target = target;
            Tweener t = To(target, get, set, a => endValue, duration,
                e => new Vector3(0f, jumpPower * Math.Abs((float)Math.Sin(e * Math.PI * Math.Max(1, numJumps))), 0f), snapping);
            t.m_Ease = Ease.Linear;
            return s.Append(t);
        }

        // Out and back `vibrato` times with a decaying amplitude; the far side is scaled by elasticity.
        internal static float Punch(float e, int vibrato, float elasticity)
        {
            float f = (float)Math.Sin(e * Math.PI * Math.Max(1, vibrato)) * (1f - e);
            return f < 0f ? f * Math.Clamp(elasticity, 0f, 1f) : f;
        }

        internal static Vector3 Scale(Vector3 v, float k) { return new Vector3(v.x * k, v.y * k, v.z * k); }

        static Vector3 RotateEnd(Vector3 a, Vector3 end, RotateMode mode)
        {
            switch (mode)
            {
                case RotateMode.FastBeyond360: return end;
                case RotateMode.Fast: return new Vector3(a.x + Delta(a.x, end.x), a.y + Delta(a.y, end.y), a.z + Delta(a.z, end.z));
                // WorldAxisAdd and LocalAxisAdd both just add end to the start Euler angles in
                // this stub. DOTween applies the added rotation about world or local axes, which
                // gives a different result when more than one axis turns.
                default: return new Vector3(a.x + end.x, a.y + end.y, a.z + end.z);
            }
        }

        // The shortest signed turn from angle a to angle b, in (-180, 180].
        static float Delta(float a, float b)
        {
            float d = (b - a) % 360f;
            if (d > 180f) d -= 360f;
            if (d <= -180f) d += 360f;
            return d;
        }
    }

    public static class ShortcutExtensions46
    {
        public static Tweener DOAnchorPos(this RectTransform target, Vector2 endValue, float duration, bool snapping = false)
        {
            return ShortcutExtensions.To(target, () => target.anchoredPosition, v => target.anchoredPosition = v, a => endValue, duration, null, snapping);
        }

        public static Tweener DOAnchorPosX(this RectTransform target, float endValue, float duration, bool snapping = false)
        {
            return ShortcutExtensions.To(target, () => target.anchoredPosition, v => target.anchoredPosition = new Vector2(v.x, target.anchoredPosition.y),
                a => new Vector3(endValue, a.y, 0f), duration, null, snapping);
        }

        public static Tweener DOAnchorPosY(this RectTransform target, float endValue, float duration, bool snapping = false)
        {
            return ShortcutExtensions.To(target, () => target.anchoredPosition, v => target.anchoredPosition = new Vector2(target.anchoredPosition.x, v.y),
                a => new Vector3(a.x, endValue, 0f), duration, null, snapping);
        }

        public static Sequence DOJumpAnchorPos(this RectTransform target, Vector2 endValue, float jumpPower, int numJumps, float duration, bool snapping = false)
        {
            return ShortcutExtensions.Jump(target, () => target.anchoredPosition, v => target.anchoredPosition = v, endValue, jumpPower, numJumps, duration, snapping);
        }

        public static Tweener DOPunchAnchorPos(this RectTransform target, Vector2 punch, float duration, int vibrato = 10, float elasticity = 1f, bool snapping = false)
        {
            return ShortcutExtensions.To(target, () => target.anchoredPosition, v => target.anchoredPosition = v, a => a, duration,
                e => ShortcutExtensions.Scale(punch, ShortcutExtensions.Punch(e, vibrato, elasticity)), snapping);
        }

        public static Tweener DOFade(this Image target, float endValue, float duration) { return Fade(target, endValue, duration); }
        public static Tweener DOFade(this Text target, float endValue, float duration) { return Fade(target, endValue, duration); }

        public static Tweener DOFade(this CanvasGroup target, float endValue, float duration)
        {
            return ShortcutExtensions.To(target, () => new Vector3(target.alpha, 0f, 0f), v => target.alpha = v.x, a => new Vector3(endValue, 0f, 0f), duration);
        }

        public static Tweener DOFillAmount(this Image target, float endValue, float duration)
        {
            return ShortcutExtensions.To(target, () => new Vector3(target.fillAmount, 0f, 0f), v => target.fillAmount = v.x,
                a => new Vector3(Math.Clamp(endValue, 0f, 1f), 0f, 0f), duration);
        }

        // Typewriter: the first characters of endValue replace the old text's, more of them as time goes on.
        public static Tweener DOText(this Text target, string endValue, float duration, bool richTextEnabled = true, ScrambleMode scrambleMode = ScrambleMode.None, string scrambleChars = null)
        {
            // This stub ignores richTextEnabled, scrambleMode and scrambleChars, so rich-text tags
            // are revealed character by character. DOTween skips such tags when richTextEnabled is
            // set.
            string from = "", to = endValue ?? "";
            Tw t = new Tw();
            t.m_Start = () => from = target.text ?? "";
            t.m_Set = (e, n) =>
            {
                int k = Math.Clamp((int)(to.Length * e), 0, to.Length);
                target.text = to.Substring(0, k) + (from.Length > k ? from.Substring(k) : "");
            };
            return DOTween.Add(t, target, duration);
        }

        static Tweener Fade(Graphic target, float endValue, float duration)
        {
            return ShortcutExtensions.To(target, () => new Vector3(target.color.a, 0f, 0f), v => { Color c = target.color; c.a = v.x; target.color = c; },
                a => new Vector3(endValue, 0f, 0f), duration);
        }
    }
}
