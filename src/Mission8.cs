/*
 * Runs a timed find-the-dog round: a target picture is chosen and the dog slots get pictures from
 * m_Random, then after the intro tween the player has 15 seconds to keep the circle on the
 * matching slot. DogColider8 triggers report the overlapped slot through VisCilcle and
 * InVisCilcle, and Update judges it after one second of overlap. Succ and DoFail share isEnd, so
 * only the first outcome plays its sound, sprite and delayed result window.
 */
using UnityEngine.UI;
using UnityEngine;
using DG.Tweening;

public class Mission8 : MissionBase {
    public Image FoundImage;
    public Image[] DogImages;
    public Sprite[] DogSprites;
    int[] m_Random;
    int TrueNumber;
    public Text Countdown;
    public Text FailTime;
    public MoveAperture Circle;
    public Image CircleImage;
    public Sprite[] CircleSprites;

    float m_WaitTime = 1;
    void Start() {
        Countdown.text = LanguageManager.Instance.GetText("222");

        // Integer Random.Range excludes the max, so foundDog is 0 to 6; a value of 6 picks one of
        // sprites 6, 7 or 8 instead.
        int foundDog = Random.Range(0, 7);
        Debug.Log("初始随机出来的是哪只狗的图片      " + foundDog);
        //首先把图片设为正常的
        if (foundDog == 6)
        {
            FoundImage.sprite = DogSprites[Random.Range(6, 9)];
        }
        else
        {
            FoundImage.sprite = DogSprites[foundDog];
        }

        // The slot whose m_Random value equals foundDog becomes TrueNumber; slots holding 6 make
        // their own separate pick from sprites 6 to 8.
        m_Random = RandomNumber.getRandoms(7,0, 7);
        for (int i = 0; i < DogImages.Length; i++)
        {
            if (m_Random[i] == foundDog)
            {
                TrueNumber = i;
                Debug.Log("   正确值   " + i);
            }

            if (m_Random[i] == 6)
            {
                DogImages[i].sprite = DogSprites[Random.Range(6, 9)];
            }
            else
            {
                DogImages[i].sprite = DogSprites[m_Random[i]];
            }
        }
    }
    public override void CompleteTween()
    {

        UIRoot.Instance.m_LoadingBg.raycastTarget = false;
        // Countdown and circle start only after the intro tween, and the loading background stops
        // catching raycasts meanwhile.
        isRun = true;
        IsRun = true;
        m_Timer = 15;
        Circle.IsRun = true;
    }
    bool IsRun;
    float m_Timer;
    void Update() {
        if (IsRun)
        {
            if (m_Timer > 0)
            {
                m_Timer -= Time.deltaTime;
                // Shows whole seconds by truncation, e.g. 14.7 seconds left reads 14.
                FailTime.text = ((int)m_Timer).ToString();
            }
            // Checked after the decrement, so the frame that crosses zero clamps the display to 0
            // and fails at once.
            if (m_Timer < 0)
            {
                m_Timer = 0;
                FailTime.text = m_Timer.ToString();
                DoFail("Pause");
            }
            if (IsIn)
            {
                if (m_WaitTime >=0)
                {
                    m_WaitTime -= Time.deltaTime;

                }
                // Overlap must outlast the one-second m_WaitTime; leaving a dog earlier resets it
                // to 1 in InVisCilcle.
                if (m_WaitTime < 0 && !isEnd)
                {
                    if (ColiderDog == TrueNumber)
                    {
                        Succ();
                    }
                    else
                    {
                        DoFail("Pause");
                    }
                }
            }
            
        }
    }
    bool IsIn;
    int ColiderDog;
    public void VisCilcle(int index)
    {
        ColiderDog = index;
        IsIn = true;
        CircleImage.Visiable();
    }

    public void InVisCilcle(int index)
    {
        IsIn = false;
        CircleImage.InVisiable();
        CircleImage.sprite = CircleSprites[0];
        m_WaitTime = 1;
        
    }
    public override void DoFail(string operationName)
    {
        // base.DoFail runs before the isEnd guard, so it runs on every call, even after the round
        // ended.
        base.DoFail(operationName);
        if (isEnd)
        {
            return;
        }
        IsRun = false;
        isEnd = true;
        SoundManager.Instance.PlayEffect(SoundName.effect_Dog);
        UIRoot.Instance.m_LoadingBg.raycastTarget = true;
        CircleImage.sprite = CircleSprites[2];
        Circle.IsRun = false;
        // Timeout and wrong dog pass "Pause"; any other name ends the round without opening the
        // fail window.
        if (operationName == "Pause")
        {
            CoroutineManager.Instance.DelayStart(1,delegate
            {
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
        IsRun = false;
        isEnd = true;
        SoundManager.Instance.PlayEffect(SoundName.effect_Dog);
        UIRoot.Instance.m_LoadingBg.raycastTarget = true;
        CircleImage.sprite = CircleSprites[1];
        Circle.IsRun = false;
        {
            CoroutineManager.Instance.DelayStart(1,delegate
            {
                gameObject.SetActive(false);
                Window_Result.Succ(false);
            });
        }
    }
}
