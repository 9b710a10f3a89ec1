/*
 * Runs a two-sided escape round in which the man moves 60 units per walk. Each of the two buttons
 * either turns him toward its side or, if he already faces it, walks him that way. A two-finger
 * press walks him backwards without turning. Update steps the zombie group about every two seconds
 * along its current direction, and ZombiePlay turns the group after one or two steps, at most four
 * times. The first 15 man walks and zombie steps are logged for a later comparison. JudgeSucc ends
 * the round when the man reaches x of ±355 and DoFail ends it on a catch; both freeze the scene
 * and can award extra collectibles.
 */
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;
using System;

public class Mission15 : MissionBase
{

    [Header("男人")]
    public RectTransform Man;
    [Header("男人贴图")]
    public Image[] ManImage;
    [Header("挣扎的男人")]
    public GameObject[] FailMan;
    [Header("男人动画")]
    public PlayFrameBySprites ManAnim;
    //===============================================
    [Header("僵尸")]
    public RectTransform[] Zombie;
    [Header("僵尸尸体贴图")]
    public Image[] ZombieBody;
    [Header("僵尸腿贴图")]
    public Image[] ZombieLeg;
    [Header("僵尸动画")]
    public PlayFrameBySprites[] ZombieAnim;
    //===============================================
    //男人是否在移动
    bool isWalk = false;
    //男人是否按下
    bool[] isDown;
    //僵尸转身前剩余的移动次数
    int ZombieMove ;
    //僵尸的移动方向
    int ZombieDirection ;
    //僵尸状态
    int ZombieState;
    //触摸数量
    int touchCount ;
    //旋转次数
    int RotateNumber;
    //僵尸等待时间
    float WaitTime = 1;
    //僵尸旋转次数
    int ZombieRotate = 4;


    System.Random rm = new System.Random();
    /// <summary>
    /// Fifteen-slot logs filled in order. ZombieArray and PlayerArray hold the direction (1 is +x,
    /// 0 is -x) and the arrays ending in 2 hold the state; slots past the last logged move keep
    /// their default 0.
    /// </summary>
    int[] ZombieArray = new int[15];
    int[] ZombieArray2 = new int[15];
    int[] PlayerArray = new int[15];
    int[] PlayerArray2 = new int[15];
    //已记录的僵尸和玩家行动次数
    int m_ZombieIndex, m_PlayerIndex;

    void Start()
    {
        // Multi-touch must be on, otherwise Input.touchCount never exceeds 1 and the two-finger
        // backward walk in KeyDown cannot happen.
        Input.multiTouchEnabled = true;
        // Zombies start with 0, 1 or 2 moves left before their first turn; ZombiePlay shows how 0
        // behaves.
        ZombieMove = rm.Next(0, 3);
    }
    /// <summary>
    /// Runs when the intro tween finishes. Clearing raycastTarget on the loading background lets
    /// presses through, and isRun starts Update's zombie timer.
    /// </summary>
    public override void CompleteTween()
    {
        UIRoot.Instance.m_LoadingBg.raycastTarget = false;
        isRun = true;
    }
    void Update()
    {
        if (!isRun) { return; }
        // WaitTime counts down from 1, so the first zombie step comes about one second in and
        // later ones every two seconds. Only a negative value triggers a step, so setting WaitTime
        // to exactly 0, as DoFail and Succ do, stops zombie steps for good.
        if (WaitTime > 0)
        {
            WaitTime -= Time.deltaTime;
        }
        if (WaitTime < 0)
        {
            ZombiePlay();
            WaitTime = 2;
        }
    }

    public override void KeyDown(MPointClick Item)
    {

        // touchCount is read 0.1 s after the press, so a second finger that lands within that time
        // makes this a two-finger press. The isWalk check also runs after the delay, so presses
        // during a walk are dropped with no sound.
        CoroutineManager.Instance.DelayStart(0.1f, () =>
        {

            touchCount = Input.touchCount;

            if (isWalk) { return; }
            SoundManager.Instance.PlayEffect(SoundName.effect_button);
            // Two fingers walk him away from his facing side without turning. A positive scale.x
            // faces -x, so he moves +60 and logs direction 1, state 1 (backward); otherwise he
            // moves -60 and logs direction 0.
            if (touchCount > 1)
            {
                isWalk = true;
                if (Man.localScale.x > 0)
                {
                    // Each walk lasts 1 second; its completion clears isWalk and checks the goal.
                    Man.DOAnchorPos(new Vector2((Man.anchoredPosition.x + 60), Man.anchoredPosition.y), 1).OnComplete(() => {
                        isWalk = false;
                        JudgeSucc();
                    }
                    );
                    ManAnim.Play();
                    PlayerAction(1, 1);
                }
                else
                {
                    Man.DOAnchorPos(new Vector2((Man.anchoredPosition.x - 60), Man.anchoredPosition.y), 1).OnComplete(() => {
                        isWalk = false;
                        JudgeSucc();
                    }
                    );
                    ManAnim.Play();
                    PlayerAction(0, 1);
                }

            }
            else if (Item.Index == 0)
            {
                //这里是左
                if (Man.localScale.x > 0)
                {
                    // Button 0 while already facing -x: he walks -60 and logs direction 0, state 0
                    // (forward).
                    isWalk = true;
                    Man.DOAnchorPos(new Vector2((Man.anchoredPosition.x - 60), Man.anchoredPosition.y), 1).OnComplete(() => {
                        isWalk = false;
                        JudgeSucc();
                    });
                    ManAnim.Play();
                    PlayerAction(0, 0);
                }
                else
                {
                    // Facing the other way, the press only turns him. Turns are instant, never
                    // block input and count toward RotateNumber, which Succ rewards at 20 or more.
                    Man.localScale = new Vector3(1, 1, 1);
                    RotateNumber += 1;
                }

            }
            else
            {
                if (Man.localScale.x < 0)
                {
                    //这里是右
                    isWalk = true;
                    // Any other button while facing +x: he walks +60 and logs direction 1, state
                    // 0.
                    Man.localScale = new Vector3(-1, 1, 1);
                    Man.DOAnchorPos(new Vector2(Man.anchoredPosition.x + 60, Man.anchoredPosition.y), 1).OnComplete(() => {
                        isWalk = false;
                        JudgeSucc();
                    });
                    ManAnim.Play();
                    PlayerAction(1, 0);
                }
                else
                {
                    // Turns him to face +x without moving.
                    Man.localScale = new Vector3(-1, 1, 1);
                    RotateNumber += 1;
                }
            }

        });



    }

    /// <summary>
    /// Moves every zombie 60 units along ZombieDirection (1 is +x, 0 is -x) over 1 second.
    /// ZombieState is drawn as 0 or 1. For a given ZombieDirection both branches move the same way,
    /// so ZombieState only changes what is logged.
    /// </summary>
    void ZombiePlay()
    {
        SoundManager.Instance.PlayEffect(SoundName.effect_ZombieWalk);
        ZombieState = rm.Next(0, 2);
        if (ZombieState == 1 && ZombieRotate > 0)
        {
            if (ZombieDirection == 1)
            {
                for (int i = 0; i < Zombie.Length; i++)
                {
                    Zombie[i].DOAnchorPos(new Vector2(Zombie[i].anchoredPosition.x + 60, Zombie[i].anchoredPosition.y), 1);
                    ZombieAnim[i].Play();
                }
            }
            else
            {
                for (int i = 0; i < Zombie.Length; i++)
                {
                    Zombie[i].DOAnchorPos(new Vector2(Zombie[i].anchoredPosition.x - 60, Zombie[i].anchoredPosition.y), 1);
                    ZombieAnim[i].Play();
                }
            }
            ZombieAction(ZombieDirection, ZombieState);
        }
        else
        {

            if (ZombieDirection == 0)
            {
                for (int i = 0; i < Zombie.Length; i++)
                {
                    Zombie[i].DOAnchorPos(new Vector2(Zombie[i].anchoredPosition.x - 60, Zombie[i].anchoredPosition.y), 1);
                    ZombieAnim[i].Play();
                }
            }
            else
            {
                for (int i = 0; i < Zombie.Length; i++)
                {
                    Zombie[i].DOAnchorPos(new Vector2(Zombie[i].anchoredPosition.x + 60, Zombie[i].anchoredPosition.y), 1);
                    ZombieAnim[i].Play();
                }
            }
            ZombieAction(ZombieDirection, ZombieState);
        }

        // ZombieMove counts the steps left before a turn. From 0 or 1 the turn follows this step,
        // and from 2 it follows the next one. Once ZombieRotate reaches 0 the zombies keep
        // stepping in their last direction.
        ZombieMove--;
        if (ZombieMove <= 0 && ZombieRotate > 0)
        {
            ZombieRotate--;
            // The turn happens 1 second later, after this step's tween has run, and is skipped if
            // the round has ended. Scale is set from the direction just walked, then a new step
            // count is drawn and ZombieDirection flips.
            CoroutineManager.Instance.DelayStart(1, () =>
            {
                if (isEnd) return;
                for (int i = 0; i < Zombie.Length; i++)
                {
                    if (ZombieDirection == 1)
                    {
                        Zombie[i].localScale = new Vector3(-1, 1, 1);
                    }
                    else { Zombie[i].localScale = new Vector3(1, 1, 1); }

                }

                ZombieMove = rm.Next(0, 3);
                if (ZombieDirection == 1)
                {
                    ZombieDirection = 0;
                }
                else
                {
                    ZombieDirection = 1;
                }
            });
        }



    }
    /// <summary>
    /// Stores the step in the next free slot; once 15 entries exist, further steps are dropped. The
    /// loop logs all 15 pairs on every call, unused slots included.
    /// </summary>
    void ZombieAction(int Direction, int State)
    {
        if (m_ZombieIndex < ZombieArray.Length)
        {
            ZombieArray[m_ZombieIndex] = Direction;
            ZombieArray2[m_ZombieIndex++] = State;
        }

        for (int i = 0; i < ZombieArray.Length; i++)
        {
            Debug.Log("   僵尸行动   " + ZombieArray[i]);
            Debug.Log("   僵尸行动   " + ZombieArray2[i]);
        }

    }

    /// <summary>
    /// Same as ZombieAction but for the man. The loop bound uses ZombieArray.Length, which equals
    /// PlayerArray's 15.
    /// </summary>
    void PlayerAction(int Direction, int State)
    {
        if (m_PlayerIndex < PlayerArray.Length)
        {
            PlayerArray[m_PlayerIndex] = Direction;
            PlayerArray2[m_PlayerIndex++] = State;
        }

        for (int i = 0; i < ZombieArray.Length; i++)
        {
            Debug.Log("   玩家行动   " + PlayerArray[i]);
            Debug.Log("   玩家行动   " + PlayerArray2[i]);
        }
    }

    /// <summary>
    /// DOPause pauses the DOTween tweens on each zombie transform, freezing any step part-way.
    /// </summary>
    void ZombieStop()
    {

        for (int i = 0; i < Zombie.Length; i++)
        {
            Zombie[i].DOPause();
        }

    }

    /// <summary>
    /// Runs after every finished walk. For example, a step from x = -300 ends at -360, which is at
    /// or past -355 and wins.
    /// </summary>
    void JudgeSucc()
    {
        if (Man.anchoredPosition.x <= -355 || Man.anchoredPosition.x >= 355)
        {
            Succ();
        }

    }
    /// <summary>
    /// Calls InVisiable on every man image before DoFail activates one of the FailMan objects.
    /// </summary>
    void ManStop()
    {
        for (int i = 0; i < ManImage.Length; i++)
        {
            ManImage[i].InVisiable();
        }
    }
    /// <summary>
    /// base.DoFail runs on every call. The isEnd guard only keeps this ending from running twice or
    /// after Succ.
    /// </summary>
    public override void DoFail(string operationName)
    {
        base.DoFail(operationName);

        if (isEnd)
        {
            return;
        }
        UIRoot.Instance.m_LoadingBg.raycastTarget = true;
        isEnd = true;
        ZombieStop();
        WaitTime = 0;
        Man.DOPause();
        ManStop();

        // Operation names other than Caught1 and Caught2 freeze the round without opening the
        // result window. For Caught1 the four scale checks reduce to the man's facing whenever the
        // zombie's scale.x is non-zero: a positive value shows FailMan[0] and saves ZombieFront, a
        // negative one shows FailMan[1] and saves ZombieBehind.
        if (operationName == "Caught1")
        {
            SoundManager.Instance.PlayEffect(SoundName.effect_ManBellow);
            ZombieBody[0].InVisiable();
            ZombieLeg[0].InVisiable();
            if (Zombie[0].localScale.x > 0)
            {
                if (Man.localScale.x > 0)
                {
                    FailMan[0].SetActive(true);
                    GameDataManager.SaveCollect("ZombieFront", "1");
                }
            }

            if (Zombie[0].localScale.x < 0)
            {
                if (Man.localScale.x < 0)
                {
                    FailMan[1].SetActive(true);
                    GameDataManager.SaveCollect("ZombieBehind", "1");
                }
            }

            if (Zombie[0].localScale.x > 0)
            {
                if (Man.localScale.x < 0)
                {
                    FailMan[1].SetActive(true);
                    GameDataManager.SaveCollect("ZombieBehind", "1");
                }
            }
            if (Zombie[0].localScale.x < 0)
            {
                if (Man.localScale.x > 0)
                {
                    FailMan[0].SetActive(true);
                    GameDataManager.SaveCollect("ZombieFront", "1");
                }
            }

            // Collectible 10 needs both the ZombieFront and ZombieBehind flags set.
            if (GameDataManager.GetCollectData("ZombieFront", false) && GameDataManager.GetCollectData("ZombieBehind", false))
            {
                AddCollect(10);
            }
            CoroutineManager.Instance.DelayStart(1, () =>
            {
                Window_Result.Fail(0);
            });
        }

        else if (operationName == "Caught2")
        {
            // Caught2 maps facing the other way round: a positive man scale.x shows FailMan[1] and
            // saves ZombieBehind, a negative one shows FailMan[0] and saves ZombieFront.
            SoundManager.Instance.PlayEffect(SoundName.effect_ManBellow);
            ZombieBody[1].InVisiable();
            ZombieLeg[1].InVisiable();
            if (Zombie[1].localScale.x > 0)
            {
                if (Man.localScale.x > 0)
                {
                    FailMan[1].SetActive(true);
                    GameDataManager.SaveCollect("ZombieBehind", "1");
                }
            }










            if (Zombie[1].localScale.x < 0)
            {
                if (Man.localScale.x < 0)
                {
                    FailMan[0].SetActive(true);
                    GameDataManager.SaveCollect("ZombieFront", "1");
                }
            }


            if (Zombie[1].localScale.x > 0)
            {
                if (Man.localScale.x < 0)
                {
                    FailMan[0].SetActive(true);
                    GameDataManager.SaveCollect("ZombieFront", "1");
                }
            }


            if (Zombie[1].localScale.x < 0)
            {
                if (Man.localScale.x > 0)
                {
                    FailMan[1].SetActive(true);
                    GameDataManager.SaveCollect("ZombieBehind", "1");
                }
            }

            if (GameDataManager.GetCollectData("ZombieFront", false) && GameDataManager.GetCollectData("ZombieBehind", false))
            {
                AddCollect(10);
            }
            CoroutineManager.Instance.DelayStart(1, () =>
            {
                Window_Result.Fail(0);
            });


        }


    }
    /// <summary>
    /// Ends the round only once, like DoFail, and freezes zombies and the man. A RotateNumber of 20
    /// or more earns collectible 8.
    /// </summary>
    public override void Succ()
    {
        base.Succ();
        if (isEnd)
        {
            return;
        }

        UIRoot.Instance.m_LoadingBg.raycastTarget = true;
        isEnd = true;
        ZombieStop();
        WaitTime = 0;
        Man.DOPause();
        if (RotateNumber >= 20)
        {
            AddCollect(8);
        }

        CoroutineManager.Instance.DelayStart(1, () =>
        {
            this.gameObject.SetActive(false);
            Window_Result.Succ(false);
        });

        // Collectible 9 needs every logged player walk to equal the zombie step in the same slot,
        // in both direction and state. Unfilled slots hold 0 on both sides and match. For example,
        // three zombie steps toward -x with states 1, 0, 1 are matched only by a backward,
        // forward, backward walk toward -x with nothing else logged. The result window is already
        // scheduled, so returning early skips only the reward.
        for (int i = 0; i < ZombieArray.Length; i++)
        {

            if (ZombieArray[i] != PlayerArray[i] || ZombieArray2[i] != PlayerArray2[i])
            {
                return;
            }
        }

        AddCollect(9);

    }
}
