/*
 * Runs the toilet-paper level, where the player drags the paper down and each release starts a
 * one-second check. A release that leaves the paper below -1900 wins. Any other release starts a
 * pause timer, and FixedUpdate fails the level after three seconds unless a new drag resets it.
 * Succ and DoFail share isEnd, so only the first outcome opens a result window.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using DG.Tweening;
using UnityEngine.UI;
/// <summary>
/// 卫生纸 拖纸
/// </summary>
public class Mission4 : MissionBase
{
    //纸巾
    public RectTransform DragItem;
    /// <summary>
    /// Set when a drag ends short of the goal. A new drag clears it, and so does the pause failing
    /// the level.
    /// </summary>
    private bool isPause = false;
    private float m_PauseTime;

    public Image[] Finger;

    public override void CompleteTween()
    {
        // Turning off raycasts on the loading background lets touches reach the level. Succ and
        // DoFail turn them back on to block input.
        UIRoot.Instance.m_LoadingBg.raycastTarget = false;
        //第一次引导
        if (GameDataManager.GetSetttingData("Guide" + 4, false) == false)
        {
            GameDataManager.SaveSetting("Guide" + 4, "1");

            Finger[0].Visiable();
            Finger[1].Visiable();
            // Loops the first finger toward y -425 over two seconds, restarting forever until a
            // drag pauses it.
            Finger[0].rectTransform.DOAnchorPos(new Vector2(Finger[0].rectTransform.anchoredPosition.x, -425f), 2f).SetLoops(-1, LoopType.Restart);
        }

    }

    private void FixedUpdate()
    {
        if (isPause)
        {
            // Inside FixedUpdate, Time.deltaTime is the fixed step; with a 0.02 step, 150 calls
            // reach the 3 seconds.
            m_PauseTime += Time.deltaTime;
            if (m_PauseTime >= 3f)
            {
                // Clearing the flag first keeps later steps from calling DoFail again.
                isPause = false;
                DoFail("Pause");
            }
        }
    }
    /// <summary>点击屏幕式子停止</summary>
    public void OnBeginDrag()
    {
        if (GameDataManager.GetSetttingData("MissionFinish" + 9, false) == false)
        {
            Finger[0].InVisiable();
            Finger[1].InVisiable();
            Finger[0].rectTransform.DOPause();
        }

        // A new drag within the three seconds restarts the pause count from zero.
        isPause = false;
        m_PauseTime = 0f;
    }

    public void OnEndDrag()
    {
        StartCoroutine(Delay());
    }

    private IEnumerator Delay()
    {
        SoundManager.Instance.PlayEffect(SoundName.effect_ToiletPaper);
        yield return new WaitForSeconds(1f);
        // The paper position is read only after the one-second wait.
        if (DragItem.anchoredPosition.y < -1900f)
        {
            Succ();
        }
        else
        {
            isPause = true;
        }
    }


    //失败
    public override void DoFail(string operationName)
    {
        base.DoFail(operationName);
        // The base call runs on every call, but this guard keeps a second outcome from opening
        // another window.
        if (isEnd)
        {
            return;
        }
        isEnd = true;

        UIRoot.Instance.m_LoadingBg.raycastTarget = true;

        if (operationName == "Pause")
        {
            CoroutineManager.Instance.DelayStart(1f, () =>
            {
                Window_Result.Fail(0);
            });
        }
    }

    //返回关卡界面
    public override void Succ()
    {
        base.Succ();
        if (isEnd)
        {
            return;
        }

        isEnd = true;

        UIRoot.Instance.m_LoadingBg.raycastTarget = true;

        CoroutineManager.Instance.DelayStart(1f, () =>
        {
            this.gameObject.SetActive(false);
            Window_Result.Succ();
        }); 
    }
}
