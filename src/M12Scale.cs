/*
 * Scales this object evenly with a two-finger pinch. On each frame where either of the first two
 * touches moves, the change in their distance since the previous frame, times frame time, is added
 * to every scale axis. pinchStarted seeds the previous distance on the first moving frame and is
 * cleared once no finger touches.
 */
using DG.Tweening;
using GALROLIA;
using Tayx.Graphy;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using UnityEngine.UI.Extensions;
public class M12Scale : MonoBehaviour
{
    private float deltaDist;
    private float lastDist;
    private float curDist;
    int pinchStarted;
    private void Update()
    {
        if (Input.touchCount > 1)
        {
            if (Input.GetTouch(0).phase == TouchPhase.Moved || Input.GetTouch(1).phase == TouchPhase.Moved)
            {
                Touch touch0 = Input.GetTouch(0);
                Touch touch1 = Input.GetTouch(1);
                curDist = Vector2.Distance(touch0.position, touch1.position);
                if (pinchStarted == 0)
                {
                    lastDist = curDist;
                    pinchStarted = 1;
                }
                deltaDist = curDist - lastDist;
                // For example, the fingers spreading 30 pixels in a 0.02 s frame adds 0.6 to each
                // axis, and pinching in shrinks the object the same way.
                gameObject.transform.localScale += Vector3.one * deltaDist * Time.deltaTime;
                lastDist = curDist;
            }
        }
        if (Input.touchCount == 0)
        {
            pinchStarted = 0;
        }
    }
}
