/*
 * Scrolls two background panels left by a fixed step each frame and loops them end to end. Start
 * places panel B one panel-width to the right of A and remembers that spot. When either panel
 * reaches one width to the left of the origin, it jumps back to that spot, so the pair repeats
 * without a gap.
 */
using UnityEngine;

/// <summary>
/// 背景滚动脚本。挂载到背景UI上。把背景UI的Canvas的Transform拖拽给脚本
/// </summary>
public class MoveBG : MonoBehaviour
{
    public float MoveNumber = 3;

    /// <summary>
    /// 背景图A轨道
    /// </summary>
    public RectTransform backGroundCanvasA;
    /// <summary>
    /// 背景图B轨道
    /// </summary>
    public RectTransform backGroundCanvasB;
    Vector2 moveVector;
    Vector2 fixStartPosition;
    Vector2 leftLimitPosition;
    /// <summary>
    /// 是否背景移动
    /// </summary>
    public bool IsMove = true;

    void Start()
    {
        // Panel A's width sets both B's starting offset and the left limit, so both panels are
        // assumed to be that width.
        moveVector = backGroundCanvasB.anchoredPosition;
        moveVector.x += backGroundCanvasA.rect.width;
        backGroundCanvasB.anchoredPosition = moveVector;
        fixStartPosition = moveVector;
        leftLimitPosition = Vector2.zero;
        leftLimitPosition.x -= backGroundCanvasA.rect.width;
    }

    void Update()
    {
        if (IsMove)
        {
            MoveBackGround();
        }
    }

    /// <summary>
    /// 背景移动
    /// </summary>
    void MoveBackGround()
    {
        MoveRectTransform(backGroundCanvasA);
        MoveRectTransform(backGroundCanvasB);
        // A panel resets once it is within one step of the left limit. With width 1000 and step 3,
        // A moves 0, -3, … -999, which is within 3 of -1000, so it jumps to B's start. Because of
        // the else-if, only one panel resets per frame.
        if (Mathf.Abs(backGroundCanvasA.anchoredPosition.x - leftLimitPosition.x) < MoveNumber)
        {
            backGroundCanvasA.anchoredPosition = fixStartPosition;
        }
        else if (Mathf.Abs(backGroundCanvasB.anchoredPosition.x - leftLimitPosition.x) < MoveNumber)
        {
            backGroundCanvasB.anchoredPosition = fixStartPosition;
        }
    }

    void MoveRectTransform(RectTransform item)
    {
        moveVector = item.anchoredPosition;
        // The step is per frame and not scaled by deltaTime, so the scroll speed follows the frame
        // rate.
        moveVector.x -= MoveNumber;
        item.anchoredPosition = moveVector;
    }

}
