/*
 * Runs a touch mission on two HalfEyes images. The player wins by touching both at once with
 * multi-touch, while single touches count toward failure. The quilt must not be dragged too low,
 * and idling brings up a nose bubble that must be popped. KeyDown tracks touches in isOpen, M3Drag
 * feeds quilt events to PointerDown, PointerUp and OnEndDrag, and Update runs a ten-second idle
 * timer, reset by every interaction, plus a three-second bubble timer. Failures go through DoFail
 * with a reason string that picks its animation. DoFail and Succ return early once isEnd is set.
 */
using UnityEngine;
using UnityEngine.UI;

public class Mission3 : MissionBase
{
    /// <summary>
    /// One flag per HalfEyes entry; KeyDown indexes it by touch index, so exactly two eyes are
    /// expected.
    /// </summary>
    bool[] isOpen = new bool[2];
    public UnityEngine.UI.Image[] HalfEyes;
    public UnityEngine.UI.Image[] Eyes;

    /// <summary>
    /// Idle countdown in seconds. Every interaction resets it to 10; it starts counting once isRun
    /// is set.
    /// </summary>
    private float waitTime = 10;
    public RectTransform DragItem;
    public GameObject[] PutUp;
    public UnityEngine.UI.Image Hands;
    public UnityEngine.Sprite[] HandsSprites;
    public UnityEngine.UI.Image Body;

    public UnityEngine.UI.Image[] BodyMouse;
    public UnityEngine.Sprite[] BodySprites;
    public GameObject BtnNose;
    public GameObject Nose;
    public GameObject NoseBreak;
    public PlayFrameBySprites ManBody;
    public PlayFrameBySprites Mouth;
    public PlayFrameBySprites Quilt;

    /// <summary>
    /// touchCount is a snapshot at each touch. FailNumber counts single touches. isAnim is a lock
    /// shared by face and quilt animations. oldPos holds the quilt position at press. failTime is
    /// the bubble countdown.
    /// </summary>
    int touchCount;
    int FailNumber;
    bool isAnim;
    Vector3 oldPos;
    float failTime;



    public override void CompleteTween()
    {
        UIRoot.Instance.m_LoadingBg.raycastTarget = false;
        isRun = true;
        // Multi-touch must be on for the second touch branch in KeyDown to ever see more than one
        // finger.
        Input.multiTouchEnabled=true;
    }
    void Update()
    {
        // DoFail and Succ clear isRun, which also keeps a TimeOut from firing twice.
        if (!isRun)
        {
            return;
        }
        if (waitTime>0)
        {
            waitTime-=Time.deltaTime;
        }
        if (waitTime<0)
        {
            // Idle time ran out: the bubble appears with its button, eye flags are cleared, the
            // idle timer stops at 0 until a pop restarts it, and the player gets 3 s.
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
        if (failTime>0)
        {
            failTime -= Time.deltaTime;
        }
        if (failTime<0)
        {
            // The bubble was not popped in time.
            DoFail("TimeOut");
        }
    }

    public void Btn_NoseBreak()
    {
        // Each pop adds 3 collect, restarts the idle timer and cancels the bubble timer. HalfEyes
        // show for 0.6 s, then hide again.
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
        CoroutineManager.Instance.DelayStart(0.6f,()=> {
            NoseBreak.SetActive(false);
            for (int i = 0; i < HalfEyes.Length; i++)
            {
                HalfEyes[i].InVisiable();
            }
        });
    }
    public void PlayFace()
    {
        // The idle timer resets even when the 0.5 s animation lock blocks a replay.
        waitTime = 10;
        if (isAnim)
        {
            return;
        }
        isAnim = true;
        Mouth.Play();

        CoroutineManager.Instance.DelayStart(0.5f, () =>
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
        waitTime = 10;
        // An unchanged y means the quilt was pressed and released without moving vertically, so it
        // counts as a tap. The quilt animation plays under a one-second lock; a drag only resets
        // the idle timer.
        if (oldPos.y==DragItem.anchoredPosition.y)
        {
            if (isAnim)
            {
                return;
            }
            isAnim = true;
            Quilt.Play();
            SoundManager.Instance.PlayEffect(SoundName.effect_Cloth);
            CoroutineManager.Instance.DelayStart(1, () =>
            {
                isAnim = false;
            });
        }
    }
    public override void KeyDown(MPointClick Item)
    {
        waitTime = 10;
        // Item.Index must be 0 or 1 to fit isOpen; an empty slot is ignored.
        if (HalfEyes[Item.Index] == null)
        {
            return;
        }
        touchCount = Input.touchCount;
        // Single touch: every eye is closed and only this one opens, and the touch is counted; the
        // fifth one fails with "HandsUp". Touching an eye that is already open does nothing in
        // either branch.
        if (isOpen[Item.Index] == false && touchCount <= 1)
        {
            for (int i = 0; i < HalfEyes.Length; i++)
            {
                HalfEyes[i].InVisiable();
                isOpen[i] = false;
            }
            HalfEyes[Item.Index].Visiable();
            isOpen[Item.Index] = true;
            if (isEnd==false)
            {
                FailNumber++;
                if (FailNumber>4)
                {
                    DoFail("HandsUp");
                }
            }
        }
        else if (isOpen[Item.Index] == false && touchCount > 1)
        {
            // Multi-touch keeps the other eye's state. A first finger on eye 0 opens it alone; a
            // second finger on eye 1 with touchCount 2 opens it too, and Succ follows.
            HalfEyes[Item.Index].Visiable();
            isOpen[Item.Index] = true;
            if (isOpen[0] && isOpen[1])
            {
                Succ();
            }
        }
    }
    public void OnEndDrag()
    {
        waitTime = 10;
        // A quilt dropped below y -480 fails the mission.
        if (DragItem.anchoredPosition.y<-480)
        {
            DoFail("Quilt");
        }
    }
    public override void DoFail(string operationName)
    {
        base.DoFail(operationName);
        if (isEnd)
        {
            return;
        }
        isEnd = true;
        isRun = false;
        UIRoot.Instance.m_LoadingBg.raycastTarget = true;
        for (int i = 0; i < HalfEyes.Length; i++)
        {
            HalfEyes[i].InVisiable();
            isOpen[i] = false;
        }
        if (operationName == "HandsUp")
        {
            SoundManager.Instance.PlayEffect(SoundName.effect_Sleep);
            Mouth.GetComponent<UnityEngine.UI.Image>().InVisiable();
            ManBody.Play();
            Nose.SetActive(false);
            NoseBreak.SetActive(false);

            CoroutineManager.Instance.DelayStart(2,()=> {
                Window_Result.Fail(0);
            });
        }
        else if (operationName =="Quilt")
        {
            SoundManager.Instance.PlayEffect(SoundName.effect_Sleep);
            ManBody.GetComponent<UnityEngine.UI.Image>().InVisiable();
            PutUp[0].SetActive(true);
            PutUp[1].SetActive(true);
            Nose.SetActive(false);
            NoseBreak.SetActive(false);
            DragItem.anchoredPosition = new Vector2(0, -470);
            CoroutineManager.Instance.DelayStart(0.4f,()=> {
                DragItem.anchoredPosition = new Vector2(0, -440);
            });
            CoroutineManager.Instance.DelayStart(0.8f,()=> {
                PutUp[1].SetActive(false);
                Hands.Visiable();
                Body.sprite = BodySprites[0];
                BodyMouse[0].InVisiable();
                BodyMouse[1].InVisiable();
            });
            CoroutineManager.Instance.DelayStart(1.2f,()=> {
                Hands.sprite = HandsSprites[1];
                Body.sprite = BodySprites[1];
            });
            CoroutineManager.Instance.DelayStart(2,()=> {
                Window_Result.Fail(0);
            });
        }
        else if (operationName == "TimeOut")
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
            CoroutineManager.Instance.DelayStart(1,()=> {
                Window_Result.Fail(0);
            });
        }
    }
    public override void Succ()
    {
        base.Succ();

        if (isEnd)
        {
            return;
        }
        UIRoot.Instance.m_LoadingBg.raycastTarget = true;
        isEnd = true;
        isRun = false;
        for (int i = 0; i < HalfEyes.Length; i++)
        {
            HalfEyes[i].InVisiable();
        }
        for (int i = 0; i < Eyes.Length; i++)
        {
            Eyes[i].Visiable();
        }
        CoroutineManager.Instance.DelayStart(0.5f,()=> {
            for (int i = 0; i < Eyes.Length; i++)
            {
                Eyes[i].InVisiable();
            }
        });
        CoroutineManager.Instance.DelayStart(1,()=> {
            for (int i = 0; i < Eyes.Length; i++)
            {
                Eyes[i].Visiable();
            }
        });
        CoroutineManager.Instance.DelayStart(1.5f,()=> {
            for (int i = 0; i < Eyes.Length; i++)
            {
                Eyes[i].InVisiable();
            }
        });
        CoroutineManager.Instance.DelayStart(2,()=> {
            for (int i = 0; i < Eyes.Length; i++)
            {
                Eyes[i].Visiable();
            }
        });

        CoroutineManager.Instance.DelayStart(2.5f,()=> {
            this.gameObject.SetActive(false);
            Window_Result.Succ(false);
        });
    }
}
