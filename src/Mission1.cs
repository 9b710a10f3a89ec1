/*
 * Runs a wake-up round on two countdowns. After the intro tween, a 10-second idle countdown
 * starts, and face, quilt or eye taps restart it. When it lapses, the character yawns and a nose
 * bubble appears with a 3-second fail countdown that only popping the bubble cancels. Opening both
 * eyes while no bubble shows calls Succ, and the fail countdown running out calls DoFail with
 * "TimeOut". Both end paths run their own steps once, guarded by isEnd.
 */
using DG.Tweening;
using DG.Tweening.Core;
using DG.Tweening.Plugins.Options;
using GALROLIA;
using Tayx.Graphy;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.SceneManagement;
using UnityEngine.UI;


/// <summary>
/// 睡眠不足的头疼医生
/// </summary>
public class Mission1 : MissionBase
{

    /// <summary>
    /// Open state per eye, indexed as in Btn_EyesOpen. Both true wins, and both are cleared
    /// whenever the bubble appears, so the eyes must be opened again after popping it.
    /// </summary>
    bool[] isOpen = new bool[2];

    /// <summary>
    /// 手指
    /// </summary>
    public Image Finger;
    public Image[] HalfEyes;
    public Image[] Eyes;

    public GameObject BtnNose;
    public GameObject Nose;
    public GameObject NoseBreak;
    public PlayFrameBySprites ManBody;
    public PlayFrameBySprites Mouth;
    public PlayFrameBySprites Quilt;


    #region PrivateFun

    /// <summary>
    /// Shared by PlayFace and PlayQuilt, so either animation blocks both until its delay (0.5 s or
    /// 1 s) clears the flag.
    /// </summary>
    private bool isAnim = false;

    /// <summary>
    /// Seconds of idleness left before the bubble appears; 0 means stopped until a tap or a popped
    /// bubble sets it back to 10.
    /// </summary>
    float waitTime = 10;
    float failTime;

    #endregion

    #region CoreFun

    /// <summary>
    /// 播放飞入动画结束
    /// </summary>
    public override void CompleteTween()
    {
        UIRoot.Instance.m_LoadingBg.raycastTarget = false;

        // The "Guide1" key is saved on the first run only, so the finger hint shows once, bobbing
        // 20 units up and left forever; face, quilt or eye taps hide it.
        if (!GameDataManager.GetSetttingData("Guide" + 1, false))
        {
            GameDataManager.SaveSetting("Guide" + 1, "1");
            Finger.Visiable();
            ((RectTransform)Finger.transform).DOAnchorPos(new Vector2(Finger.rectTransform.anchoredPosition.x - 20, Finger.rectTransform.anchoredPosition.y + 20), 0.5f).SetLoops(-1, LoopType.Yoyo);
        }


        isRun = true;
    }


    #endregion

    #region GameFun

    private void Update()
    {
        if (!isRun) return;
        if (waitTime > 0)
            waitTime -= Time.deltaTime;

        // Fires once per lapse because waitTime is parked at 0 below. For example, 0.01 s left and
        // a 0.02 s frame gives -0.01, the bubble appears, and waitTime then stays 0 until it is
        // reset to 10.
        if (waitTime < 0)
        {
            SoundManager.Instance.PlayEffect(SoundName.effect_SleepYawn);
            Mouth.gameObject.SetActive(false);
            Nose.SetActive(true);
            BtnNose.SetActive(true);

            for (int i = 0; i < isOpen.Length; i++)
            {
                isOpen[i] = false;
            }

            waitTime = 0;

            failTime = 3;

        }

        if (failTime > 0)
            failTime -= Time.deltaTime;

        if (failTime < 0)
        {
            DoFail("TimeOut");
        }

    }

    /// <summary>
    /// Popping the bubble restarts the 10-second idle countdown, cancels the fail countdown and
    /// flashes the break effect and half-open eyes for 0.6 s.
    /// </summary>
    public void Btn_NoseBreak()
    {
        AddCollect(3);

        waitTime = 10;
        failTime = 0;
        Nose.SetActive(false);
        BtnNose.SetActive(false);
        NoseBreak.SetActive(true);
        Mouth.gameObject.SetActive(true);

        for (int i = 0; i < HalfEyes.Length; i++)
        {
            HalfEyes[i].Visiable();
        }

        SoundManager.Instance.PlayEffect(SoundName.effect_BubbleBroken);

        CoroutineManager.Instance.DelayStart(0.6f, () =>
        {
            NoseBreak.SetActive(false);
            for (int i = 0; i < HalfEyes.Length; i++)
            {
                HalfEyes[i].InVisiable();
            }
        });
    }

    public void PlayFace()
    {
        Finger.InVisiable();
        waitTime = 10;
        if (isAnim)
        {
            return;
        }

        Mouth.Play();
        isAnim = true;
        CoroutineManager.Instance.DelayStart(0.5f, () =>
         {
             isAnim = false;
         });
    }

    public void PlayQuilt()
    {
        Finger.InVisiable();
        waitTime = 10;
        if (isAnim)
        {
            return;
        }

        Quilt.Play();
        isAnim = true;
        CoroutineManager.Instance.DelayStart(1f, () =>
        {
            isAnim = false;
        });
    }

    /// <summary>
    /// 0 左 1 右
    /// </summary>
    public void Btn_EyesOpen(int index)
    {
        // Eye taps do nothing while the bubble shows, so the round cannot be won during the fail
        // countdown.
        if (Nose.activeInHierarchy) return;

        Finger.InVisiable();

        HalfEyes[index].Visiable();
        isOpen[index] = true;

        waitTime = 10;

        if (isOpen[0] && isOpen[1])
        {
            Succ();
        }
    }

    public override void DoFail(string operationName)
    {
        base.DoFail(operationName);

        if (isEnd) return;
        waitTime = 0;
        failTime = 0;
        isRun = false;
        isEnd = true;
        UIRoot.Instance.m_LoadingBg.raycastTarget = true;
        // Only "TimeOut" has an ending here; any other name just stops the countdowns and sets
        // isEnd.
        if (operationName == "TimeOut")
        {
            AddCollect(2);
            SoundManager.Instance.PlayEffect(SoundName.effect_Sleep);

            ManBody.Play();
            Nose.SetActive(false);
            NoseBreak.SetActive(false);
            for (int i = 0; i < HalfEyes.Length; i++)
            {
                HalfEyes[i].InVisiable();
            }

            for (int i = 0; i < Eyes.Length; i++)
            {
                Eyes[i].InVisiable();
            }

            CoroutineManager.Instance.DelayStart(1f, () =>
             {
                 Window_Result.Fail();
             });

            return;
        }

    }

    public override void Succ()
    {
        base.Succ();

        if (isEnd) return;
        waitTime = 0;
        failTime = 0;
        isRun = false;
        isEnd = true;
        UIRoot.Instance.m_LoadingBg.raycastTarget = true;

        // Blink sequence: eyes shown now, hidden at 0.5 s, shown at 1 s, hidden at 1.5 s and shown
        // at 2 s, then the result window opens at 2.5 s.
        for (int i = 0; i < HalfEyes.Length; i++)
        {
            HalfEyes[i].InVisiable();
        }

        for (int i = 0; i < Eyes.Length; i++)
        {
            Eyes[i].Visiable();
        }

        CoroutineManager.Instance.DelayStart(0.5f, () =>
        {
            for (int i = 0; i < Eyes.Length; i++)
            {
                Eyes[i].InVisiable();
            }
        });

        CoroutineManager.Instance.DelayStart(1, () =>
         {
             for (int i = 0; i < Eyes.Length; i++)
             {
                 Eyes[i].Visiable();
             }
         });

        CoroutineManager.Instance.DelayStart(1.5f, () =>
        {
            for (int i = 0; i < Eyes.Length; i++)
            {
                Eyes[i].InVisiable();
            }
        });

        CoroutineManager.Instance.DelayStart(2, () =>
        {
            for (int i = 0; i < Eyes.Length; i++)
            {
                Eyes[i].Visiable();
            }
        });


        CoroutineManager.Instance.DelayStart(2.5f, () =>
        {
            AddCollect(1);
            Window_Result.Succ();
            this.gameObject.SetActive(false);
        });

    }

    #endregion
}
