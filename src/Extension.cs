/*
 * Extension methods for UGUI Image and Text: localized text by TextID, DOTween fades, instant
 * alpha changes and a typewriter-style text reveal. Every method except SetText first calls
 * DOComplete, which jumps any running tween on that graphic to its end. A new fade or reveal
 * therefore starts from a settled state instead of competing with an unfinished one. Overloads
 * taking raycastTarget also set whether the graphic catches pointer input, and those taking time
 * replace the default one-second duration.
 */
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;

public static class Extension
{

    public static void SetText(this Text text, TextID textId) {
        // The enum's integer value becomes the lookup key, so a TextID worth 1001 looks up "1001".
        text.text = LanguageManager.Instance.GetText(((int)textId).ToString());
    }
    public static Tweener Show(this Image image)
    {
        image.DOComplete();
        // The tween is returned so callers can chain callbacks or wait on it. The fade runs from
        // the current alpha.
        return image.DOFade(1, 1f);
    }
    public static Tweener Hide(this Image image)
    {
        image.DOComplete();
        return image.DOFade(0, 1f);
    }
    public static Tweener Show(this Image image, bool raycastTarget)
    {
        image.DOComplete();
        image.raycastTarget = raycastTarget;
        return image.DOFade(1, 1f);
    }
    public static Tweener Hide(this Image image, bool raycastTarget)
    {
        image.DOComplete();
        image.raycastTarget = raycastTarget;
        return image.DOFade(0, 1f);
    }
    public static Tweener Show(this Image image, bool raycastTarget, float time)
    {
        image.DOComplete();
        image.raycastTarget = raycastTarget;
        return image.DOFade(1, time);
    }
    public static Tweener Hide(this Image image, bool raycastTarget, float time)
    {
        image.DOComplete();
        image.raycastTarget = raycastTarget;
        return image.DOFade(0, time);
    }
    public static void InVisiable(this Image image)
    {
        image.DOComplete();
        // Color is a struct, so the alpha is changed on a copy and written back.
        var color = image.color;
        color.a = 0;
        image.color = color;
    }
    public static void InVisiable(this Image image, bool raycastTarget)
    {
        image.DOComplete();
        var color = image.color;
        color.a = 0;
        image.color = color;
        image.raycastTarget = raycastTarget;
    }
    public static void Visiable(this Image image)
    {
        image.DOComplete();
        var color = image.color;
        color.a = 1;
        image.color = color;
    }
    public static void Visiable(this Image image, bool raycastTarget)
    {
        image.DOComplete();
        var color = image.color;
        color.a = 1;
        image.color = color;
        image.raycastTarget = raycastTarget;
    }
    public static Tweener Hide(this Text text)
    {
        text.DOComplete();
        return text.DOFade(0, 1f);
    }
    public static Tweener Show(this Text text)
    {
        text.DOComplete();
        return text.DOFade(1, 1f);
    }
    public static Tweener Hide(this Text text, bool raycastTarget)
    {
        text.DOComplete();
        text.raycastTarget = raycastTarget;
        return text.DOFade(0, 1f);
    }
    public static Tweener Show(this Text text, bool raycastTarget)
    {
        text.DOComplete();
        text.raycastTarget = raycastTarget;
        return text.DOFade(1, 1f);
    }
    public static Tweener Show(this Text text, bool raycastTarget, float time)
    {
        text.DOComplete();
        text.raycastTarget = raycastTarget;
        return text.DOFade(1, time);
    }
    public static Tweener Hide(this Text text, bool raycastTarget, float time)
    {
        text.DOComplete();
        text.raycastTarget = raycastTarget;
        return text.DOFade(0, time);
    }
    public static void InVisiable(this Text text)
    {
        text.DOComplete();
        var color = text.color;
        color.a = 0;
        text.color = color;
    }
    public static void InVisiable(this Text text, bool raycastTarget)
    {
        text.DOComplete();
        var color = text.color;
        color.a = 0;
        text.color = color;
        text.raycastTarget = raycastTarget;
    }
    public static void Visiable(this Text text)
    {
        text.DOComplete();
        var color = text.color;
        color.a = 1;
        text.color = color;
    }
    public static void Visiable(this Text text, bool raycastTarget)
    {
        text.DOComplete();
        var color = text.color;
        color.a = 1;
        text.color = color;
        text.raycastTarget = raycastTarget;
    }
    public static float SetChatText(this Text text, string str)
    {
        // Clearing first makes DOText reveal from an empty string rather than from whatever was
        // shown.
        text.DOComplete();
        text.text = string.Empty;
        str = LanguageManager.Instance.GetText(str);
        // The duration comes from the localized length: 40 characters × 0.075 gives a 3-second
        // reveal, and a linear ease keeps characters appearing at a steady rate. The duration is
        // returned instead of the tween, so callers can time the next step.
        var time = str.Length * AppConst.ChatSpeed;
        text.DOText(str, time).SetEase(Ease.Linear);
        return time;
    }
    public static Tweener SetChatText(this Text text, string str, float time)
    {
        text.DOComplete();
        text.text = string.Empty;
        // Unlike the other overload, this shows str as given without localization, and the caller
        // picks the duration.
        return text.DOText(str, time).SetEase(Ease.Linear);
    }

}
