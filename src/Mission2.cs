/*
 * Runs a round where the player must wake a sleeping man by dragging his quilt down. Update counts
 * 10 idle seconds; then a nose bubble appears and the player has 3 seconds to pop it with
 * Btn_NoseBreak or DoFail ends the round. Every handled input, from PlayFace, PointerUp, OnEndDrag
 * (both reached through M2Drag) or KeyDown, restarts the idle count. KeyDown opens one half-eye at
 * a time, and opening a closed eye a fifth time fails the round; ending a drag low enough calls
 * Succ.
 */
using UnityEngine;
using System;
using UnityEngine.UI;

public class Mission2 : MissionBase
{
    public RectTransform DragItem;
    /// <summary>
    /// Which half-eye is open, indexed by MPointClick.Index alongside HalfEyes.
    /// </summary>
    private bool[] isOpen = new bool[2];
    public Image[] HalfEyes;
    public Image[] Eyes;
    public GameObject BtnNose;
    public GameObject Nose;
    public GameObject NoseBreak;
    public PlayFrameBySprites ManBody;
    public PlayFrameBySprites Mouth;
    public PlayFrameBySprites Quilt;

    private int touchCount;
    /// <summary>
    /// Shared lock so the face and quilt animations don't restart while one plays.
    /// </summary>
    private bool isAnim;
    private Vector3 oldPos;
    /// <summary>
    /// Idle seconds before the bubble appears; set to 0 once it appears so it fires once until
    /// input resets it.
    /// </summary>
    private float waitTime = 10f;
    /// <summary>
    /// Seconds left to pop the bubble; 0 means no bubble is pending.
    /// </summary>
    private float failTime;
    /// <summary>
    /// Counts times a closed eye was opened; the fifth fails the round.
    /// </summary>
    private int FailNumber;

    public override void CompleteTween()
    {
        isRun = true;
        UIRoot.Instance.m_LoadingBg.raycastTarget = false;
        // Multi-touch lets both eye buttons be held at once.
        Input.multiTouchEnabled = true;
    }

    private void Update()
    {
        if(!isRun)
        {
            return;
        }

        if (waitTime > 0f)
        {
            waitTime -= Time.deltaTime;
        }
        if(waitTime < 0)
        {
            SoundManager.Instance.PlayEffect(SoundName.effect_SleepYawn);
            Mouth.gameObject.SetActive(false);
            Nose.SetActive(true);
            BtnNose.SetActive(true);
            // Clearing isOpen here means the next eye press counts again.
            for (int i = 0; i < isOpen.Length; i++)
            {
                isOpen[i] = false;
            }
            waitTime = 0f;
            failTime = 3f;
        }

        // Only Btn_NoseBreak clears failTime, so other input restarts the idle count but doesn't
        // cancel a pending timeout.
        if(failTime > 0)
        {
            failTime -= Time.deltaTime;
        }
        if (failTime < 0f)
        {
            DoFail("TimeOut");
        }
    }

    public void Btn_NoseBreak()
    {
        // Popping the bubble grants collectible 3, resets both timers and briefly flashes the
        // half-eyes for 0.6 seconds.
        base.AddCollect(3);
        waitTime = 10f;
        failTime = 0f;
        Nose.SetActive(false);
        BtnNose.SetActive(false);
        NoseBreak.SetActive(true);
        Mouth.gameObject.SetActive(true);
        for (int i = 0; i < HalfEyes.Length; i++)
        {
            HalfEyes[i].Visiable();
        }
        SoundManager.Instance.PlayEffect(SoundName.effect_BubbleBroken);

        CoroutineManager.Instance.DelayStart(0.6f, delegate ()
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
        waitTime = 10f;

        if (isAnim)
            return;
        Mouth.Play();
        isAnim = true;
        CoroutineManager.Instance.DelayStart(0.5f, delegate ()
        {
            isAnim = false;
        });
    }
    
    public void PointerDown()
    {
        oldPos = DragItem.anchoredPosition;
    }

    public void PointerUp()
    {
        waitTime = 10f;
        // An exact y match with PointerDown's position counts as a tap, which plays the quilt
        // animation; any vertical movement is treated as a drag.
        if(oldPos.y == DragItem.anchoredPosition.y)
        {
            if (isAnim)
                return;
            Quilt.Play();
            SoundManager.Instance.PlayEffect(SoundName.effect_Cloth);
            isAnim = true;
            // The tap holds the shared lock for one second, the face animation for half a second.
            CoroutineManager.Instance.DelayStart(1f, delegate ()
            {
                isAnim = false;
            });
        }
    }

    public void OnEndDrag()
    {
        waitTime = 10f;
        // Example: releasing at y -500 succeeds; at exactly -480 it doesn't.
        if (DragItem.anchoredPosition.y < -480f)
        {
            Succ();
        }
    }

    public override void KeyDown(MPointClick Item)
    {
        waitTime = 10f;
        if (HalfEyes[Item.Index] == null)
            return;

        touchCount = Input.touchCount;
        // Pressing an eye that is already open does nothing; a closed one closes the other first,
        // e.g. alternating left and right five times fails.
        if (!isOpen[Item.Index])
        {
            for (int i = 0; i < HalfEyes.Length; i++)
            {
                HalfEyes[i].InVisiable();
                isOpen[i] = false;
            }

            HalfEyes[Item.Index].Visiable();
            isOpen[Item.Index] = true;

            if(!isEnd)
            {
                FailNumber++;
                if(FailNumber > 4)
                {
                    DoFail("HandsUp");
                }
            }
        }
    }

    public override void DoFail(string operationName)
    {
        base.DoFail(operationName);
        if (isEnd)
        {
            return;
        }
        isRun = false;
        isEnd = true;
        UIRoot.Instance.m_LoadingBg.raycastTarget = true;

        for (int i = 0; i < HalfEyes.Length; i++)
        {
            HalfEyes[i].InVisiable();
            isOpen[i] = false;
        }

        // Both failures stop the man's face and open fail window 0, after two seconds for HandsUp
        // and one for TimeOut; only TimeOut grants collectible 2 and hides the open eyes.
        if (operationName == "HandsUp")
        {
            SoundManager.Instance.PlayEffect(SoundName.effect_Sleep);
            Mouth.GetComponent<Image>().InVisiable();
            ManBody.Play();
            Nose.SetActive(false);
            NoseBreak.SetActive(false);

            CoroutineManager.Instance.DelayStart(2f, delegate ()
            {
                Window_Result.Fail(0);
            });
        }
        else if (operationName == "TimeOut")
        {
            base.AddCollect(2);
            SoundManager.Instance.PlayEffect(SoundName.effect_Sleep);
            ManBody.Play();
            Nose.SetActive(false);
            NoseBreak.SetActive(false);
            for (int i = 0; i < HalfEyes.Length; i++)
            {
                HalfEyes[i].InVisiable();
            }
            for(int i = 0; i < Eyes.Length; i++)
            {
                Eyes[i].InVisiable();
            }
            CoroutineManager.Instance.DelayStart(1f, delegate ()
            {
                Window_Result.Fail(0);
            });
        }
    }

    public override void Succ()
    {
        base.Succ();
        if(isEnd)
        {
            return;
        }
        isRun = false;
        isEnd = true;
        UIRoot.Instance.m_LoadingBg.raycastTarget = true;
        // The open eyes blink: shown at 0, hidden at 0.5, shown at 1, hidden at 1.5, shown at 2
        // seconds, then at 2.5 the mission hides and the success window opens.
        for (int i = 0; i < HalfEyes.Length; i++)
        {
            HalfEyes[i].InVisiable();
        }
        for (int i = 0; i < Eyes.Length; i++)
        {
            Eyes[i].Visiable();
        }

        CoroutineManager.Instance.DelayStart(0.5f, delegate ()
        {
            for (int i = 0; i < Eyes.Length; i++)
            {
                Eyes[i].InVisiable();
            }
        });
        CoroutineManager.Instance.DelayStart(1f, delegate ()
        {
            for (int i = 0; i < Eyes.Length; i++)
            {
                Eyes[i].Visiable();
            }
        });
        CoroutineManager.Instance.DelayStart(1.5f, delegate ()
        {
            for (int i = 0; i < Eyes.Length; i++)
            {
                Eyes[i].InVisiable();
            }
        });
        CoroutineManager.Instance.DelayStart(2f, delegate ()
        {
            for (int i = 0; i < Eyes.Length; i++)
            {
                Eyes[i].Visiable();
            }
        });

        CoroutineManager.Instance.DelayStart(2.5f, delegate ()
        {
            base.gameObject.SetActive(false);
            Window_Result.Succ(false);
        });
    }
}
