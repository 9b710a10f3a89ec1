/*
 * Feedback tweens for the jigsaw lock: a bounce when a piece snaps into place, a shake when a
 * piece goes back to where it was.
 */
using DG.Tweening;
using UnityEngine;

public class TweenX
{
    public static TweenX m_Instance = new TweenX();

    public void LockJigsaw(RectTransform trans)
    {
        trans.DOPunchAnchorPos(new Vector2(0, 10), 0.3f);
    }

    public void LockMoveTo(Transform trans)
    {
        trans.DOShakePosition(0.3f, new Vector3(10, 0, 0));
    }
}
