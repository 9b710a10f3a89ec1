/*
 * Bobs a UI cursor back and forth 15 units along m_Direction with one endless yoyo tween built in
 * Awake, then pauses and resumes that tween as the object is disabled and enabled.
 */
using DG.Tweening;
using UnityEngine;

public class ComponentCursorMove : MonoBehaviour
{
    public CursorDirection m_Direction;
    private RectTransform m_Trans;

    private void Awake() {
        m_Trans = this.GetComponent<RectTransform>();

        var targetPos = m_Trans.anchoredPosition;
        switch (m_Direction)
        {
            case CursorDirection.Down:
                targetPos.y -= 15;
                break;
            case CursorDirection.Up:
                targetPos.y += 15;
                break;
            case CursorDirection.Left:
                targetPos.x -= 15;
                break;
            case CursorDirection.Right:
                targetPos.x += 15;
                break;
        }
        // Turning AutoKill off keeps the tween alive for OnEnable to resume, and a loop count of
        // -1 repeats it forever.
        m_Trans.DOAnchorPos(targetPos,0.5f).SetLoops(-1,LoopType.Yoyo).SetAutoKill(false);
    }

    private void OnEnable() {
        m_Trans.DOPlayForward();
    }
    private void OnDisable() {
        m_Trans.DOPause();
    }
}
