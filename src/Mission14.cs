/*
 * Runs the same escape as the previous mission, but here the zombies turn around. After a random
 * count of zero to two steps they reverse, flip their sprites and pick a new count, for up to four
 * reversals. Zombie steps start about one second after the intro and repeat every two seconds.
 * Each button press either turns the man or walks him 60 units, and reaching an anchored x of ±355
 * wins. A collider reporting Caught1 or Caught2 loses, and the shared isEnd flag lets only the
 * first outcome stop the scene and open the result window a second later.
 */
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class Mission14 : MissionBase
{
    /// <summary>
    /// 人物
    /// </summary>
    public RectTransform Man;
    /// <summary>
    /// Hidden together by ManStop when the man is caught.
    /// </summary>
    public Image[] ManImage;
    /// <summary>
    /// Index 0 pairs with the ZombieFront flag and index 1 with ZombieBehind.
    /// </summary>
    public GameObject[] FailMan;
    public PlayFrameBySprites ManAnim;
    /// <summary>
    /// 僵尸
    /// </summary>
    public RectTransform[] Zombie;
    public Image[] ZombieBody;
    public Image[] ZombieLeg;
    /// <summary>
    /// Matches Zombie by index; each step plays the entry for the zombie it moves.
    /// </summary>
    public PlayFrameBySprites[] ZombieAnim;

    /// <summary>
    /// 人物移动状态
    /// </summary>
    bool isWalk;

    //僵尸移动计数
    int ZombieMove;

    /// <summary>
    /// 僵尸生成的区域
    /// </summary>
    bool ZombieState;

    //旋转次数
    int RotateNumber;

    /// <summary>
    /// 僵尸等待时间
    /// </summary>
    float WaitTime = 1;
    //旋转键位
    int ZombieRotate = 4;
    /// <summary>
    /// Supplies every step count through Next(0, 3), which yields 0, 1 or 2.
    /// </summary>
    System.Random rm = new System.Random();

    // Use this for initialization
    void Start () {
        // ZombieState starts false, so the first run of steps heads toward negative x, whatever
        // scale the zombies start with.
        ZombieMove = rm.Next(0, 3);
        Debug.Log("   ZombieMove   " + ZombieMove);
    }
    
    public override void CompleteTween() 
    {
        UIRoot.Instance.m_LoadingBg.raycastTarget = false;
        // The intro has finished: accept input and start the zombie clock.
        isRun = true;
    }
   
    // Update is called once per frame
    void Update () {
        if(!isRun)
        {
            return;
        }

        // The first step comes after about 1 s and then one every 2 s; each step tween takes 1 s.
        if(WaitTime > 0)
        {
            WaitTime -= Time.deltaTime;
        }

        if(WaitTime < 0)
        {
            ZombiePlay();
            WaitTime = 2;
        }
	}

    /// <summary>
    /// Button handler, called with index 0 or any other value. A press walks the man 60 units over
    /// 1 s only if he already faces that way; otherwise it just turns him and counts the turn.
    /// Presses during a walk are ignored.
    /// </summary>
    public void Btn_KeyDown(int index)
    {
        if (isWalk)
        {
            return;
        }

        SoundManager.Instance.PlayEffect(SoundName.effect_button);

        if (index == 0)
        {
            // Scale x of +1 faces negative x. From an anchored x of 0, six walks (360 units) pass
            // the -355 goal.
            if(Man.localScale.x > 0)
            {
                isWalk = true;
                Man.DOAnchorPos(new Vector2(Man.anchoredPosition.x - 60, Man.anchoredPosition.y), 1.0f).OnComplete(()=>
                {
                    isWalk = false;
                    JudgeSucc();
                });
                ManAnim.Play();
            }
            else
            {
                Man.localScale = new Vector3(1, 1, 1);
                RotateNumber += 1;
            }
        }
        else
        {
            // Scale x of -1 faces positive x.
            if (Man.localScale.x < 0)
            {
                isWalk = true;
                Man.localScale = new Vector3(-1, 1, 1);
                Man.DOAnchorPos(new Vector2(Man.anchoredPosition.x + 60, Man.anchoredPosition.y), 1.0f).OnComplete(()=>
                {
                    isWalk = false;
                    JudgeSucc();
                });
                ManAnim.Play();
            }
            else
            {
                Man.localScale = new Vector3(-1, 1, 1);
                RotateNumber += 1;
            }
        }
    }

    /// <summary>
    /// 僵尸左右移动
    /// </summary>
    void ZombiePlay()
    {
        SoundManager.Instance.PlayEffect(SoundName.effect_ZombieWalk);
        // When false, each zombie steps -60; when true, +60.
        if (ZombieState == false)    
        {
            for(int i = 0; i < Zombie.Length; i++)
            {;
                Zombie[i].DOAnchorPos(new Vector2(Zombie[i].anchoredPosition.x - 60, Zombie[i].anchoredPosition.y), 1.0f);
                ZombieAnim[i].Play();
            }
        }
        else
        {
            for (int i = 0; i < Zombie.Length; i++)
            {
                Zombie[i].DOAnchorPos(new Vector2(Zombie[i].anchoredPosition.x + 60, Zombie[i].anchoredPosition.y), 1.0f);
                ZombieAnim[i].Play();
            }
        }

        // Counts steps down to a turn. Starting at 2, the second step brings it to 0 and schedules
        // a turn. Starting at 0, the first step gives -1 and turns at once, so a new count of 0
        // turns after a single step.
        ZombieMove -= 1;

        // ZombieRotate starts at 4, so at most four reversals happen. After that ZombieMove keeps
        // falling and the zombies keep walking the last way.
        if (ZombieMove <= 0 && ZombieRotate > 0)
        {
            ZombieRotate -= 1;
            // The one-second delay matches the step tween, so the sprites flip once the step
            // finishes and before the next step, which starts two seconds after this one.
            CoroutineManager.Instance.DelayStart(1f, () =>
            {                                          
                // The delay can outlast the end of the mission; this check keeps a caught or
                // winning scene from being turned.
                if (isEnd) return;
                for (int i = 0; i < Zombie.Length; i++)
                {
                    // The flip is chosen from the direction before toggling. Leaving false
                    // (negative x) gives scale -1, which matches the +60 steps that follow;
                    // leaving true gives scale 1.
                    if (ZombieState == false)
                    {
                        Zombie[i].localScale = new Vector3(-1, 1, 1);
                    }
                    else
                    {
                        Zombie[i].localScale = new Vector3(1, 1, 1);
                    }
                }

                ZombieMove = rm.Next(0, 3);
                Debug.Log("   ZombieMove   " + ZombieMove);

                ZombieState = !ZombieState;

            });
        }
    }

    /// <summary>
    /// 僵尸停止动画
    /// </summary>
    void ZombieStop()
    {
        // Pauses each zombie's tweens so a step in progress freezes.
        for (int i = 0; i < Zombie.Length; i++)
        {
            Zombie[i].DOPause();
        }
    }

    /// <summary>
    /// 判定人物是否成功
    /// </summary>
    void JudgeSucc()
    {
        // Inclusive bounds at ±355 on the anchored x.
        if (Man.anchoredPosition.x <= -355 || Man.anchoredPosition.x >= 355)
        {
            Succ();
        }
    }

    /// <summary>
    /// 人物停止动画
    /// </summary>
    void ManStop()
    {
        // Hides the walking man so a FailMan pose can take his place.
        for (int i = 0; i < ManImage.Length; i++)
        {
            ManImage[i].InVisiable();
        }
    }

    public override void DoFail(string operationName)
    {
        // The base call comes before the isEnd guard, so it runs on repeated calls too.
        base.DoFail(operationName);

        if (isEnd)
        {
            return;
        }

        UIRoot.Instance.m_LoadingBg.raycastTarget = true;
        isEnd = true;

        ZombieStop();
        // At exactly 0 neither WaitTime branch in Update fires, so no more steps start while isRun
        // stays true.
        WaitTime = 0;
        Man.DOPause();
        ManStop();

        if (operationName == "Caught1")
        {
            SoundManager.Instance.PlayEffect(SoundName.effect_ManBellow);
            ZombieBody[0].InVisiable();
            ZombieLeg[0].InVisiable();

            // The four checks depend only on the man's facing. A scale x > 0 gives FailMan[0] and
            // ZombieFront, and a scale x < 0 gives FailMan[1] and ZombieBehind; zombie 0's scale
            // never changes which pose is shown.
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

            // Collectible 10 is added once both flags read as set.
            if (GameDataManager.GetCollectData("ZombieFront") && GameDataManager.GetCollectData("ZombieBehind"))
            {
                AddCollect(10);
            }
            CoroutineManager.Instance.DelayStart(1f, () =>
            {
                Window_Result.Fail();
            });

        }
        else if(operationName == "Caught2")
        {
            SoundManager.Instance.PlayEffect(SoundName.effect_ManBellow);
            ZombieBody[1].InVisiable();
            ZombieLeg[1].InVisiable();

            // The reverse of Caught1: a man scale x > 0 gives FailMan[1] and ZombieBehind, and a
            // scale x < 0 gives FailMan[0] and ZombieFront.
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

            if (GameDataManager.GetCollectData("ZombieFront") && GameDataManager.GetCollectData("ZombieBehind"))
            {
                AddCollect(10);
            }

            CoroutineManager.Instance.DelayStart(1f, () =>
            {
                Window_Result.Fail();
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
        ZombieStop();
        WaitTime = 0;
        Man.DOPause();

        // Only turns add to RotateNumber; twenty or more grant collectible 8.
        if (RotateNumber >= 20)
        {
            AddCollect(8);
        }

        // The mission object is turned off before the success window opens, which also ends its
        // Update.
        CoroutineManager.Instance.DelayStart(1, () =>
        {
            gameObject.SetActive(false);
            Window_Result.Succ();
        });
    }
}
