/*
 * Runs the spotlight level, where the player finds the dog shown at the bottom. Start picks a
 * target type from 0 to 6, shuffles the dog types over the slots, and records the target's slot in
 * TrueNumber. CompleteTween, after an optional tilt hint, starts a 15-second countdown and the
 * MoveAperture spotlight. DogColider7 triggers report which slot the spotlight touches. Staying on
 * one dog for a second wins if it is the target slot and fails otherwise. The countdown reaching
 * zero also fails.
 */
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;
using UnityEngine.EventSystems;
/// <summary>
/// 磨砂关卡--找狗
/// </summary>
public class DogColider7 : MonoBehaviour
{
    public Mission7 Miss;
    public int index;

    void OnTriggerStay2D(Collider2D other)
    {
        // Runs every physics step while overlapping, so ColiderDog always holds the latest dog
        // touched.
        Miss.VisCilcle(index);
    }

    void OnTriggerExit2D(Collider2D other)
    {
        Miss.InVisCilcle(index);
    }
}
public class Mission7 : MissionBase
{
    //底部高亮的狗
    public Image FoundImage;
    public Image[] DogImages;
    //界面底部狗的图片
    public Sprite[] DogSprites;
    /// <summary>
    /// m_Random[i] is the dog type placed in slot i.
    /// </summary>
    int[] m_Random;
    //磨砂后，找到狗
    int TrueNumber;

    public Text Countdown;
    public Text FailTime;
    public Image Rotate;
    public MoveAperture Circle;
    public  Image CircleImage;
    public Sprite[] CircleSprites;

    bool IsRun;
    float m_Timer;
    private float m_WaitTime = 1f;
    bool IsIn;
    int ColiderDog;
    int FoundDog;
    private void Start()
    {
        Countdown.text = LanguageManager.Instance.GetText("222");//倒计时
        //随机底部狗 显示 7只类型狗
        FoundDog = UnityEngine.Random.Range(0, 7);
        //随机到狗妈妈首先显示 其它狗
        if (FoundDog == 6)
        {
            // Type 6 is shown as one of sprites 6, 7 or 8, but it is still matched and saved as
            // type 6.
            FoundImage.sprite = DogSprites[UnityEngine.Random.Range(6, 9)];
        }
        else
        {
            FoundImage.sprite = DogSprites[FoundDog];
        }
        //找到底部显示狗对应下标

        m_Random = RandomNumber.getRandoms(7, 0, 7);

        // Reads m_Random[i] for every DogImages slot, so m_Random needs at least that many
        // entries. TrueNumber ends as the last slot whose type equals FoundDog, and stays 0 if none
        // does.
        for (int i = 0; i < DogImages.Length; i++)
        {
            if (m_Random[i] == FoundDog)
            {
                TrueNumber = i;
            }

            //随机到狗妈妈首先显示 其它狗
            if (m_Random[i] == 6)
            {
                DogImages[i].sprite = DogSprites[UnityEngine.Random.Range(6, 9)];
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
        isRun = true;
        //第一次引导
        if (GameDataManager.GetSetttingData("Guide" + 3, false) == false)
        {
            GameDataManager.SaveSetting("Guide" + 3, "1");

            Rotate.Visiable();
            // Swings the tilt hint to -20 degrees and back over three one-second legs, then starts
            // the countdown and spotlight, about three seconds later.
            Rotate.rectTransform.DOLocalRotate(new Vector3(0f, 0f, -20f), 1).SetEase(Ease.Linear).SetLoops(3, LoopType.Yoyo).OnComplete(() => {


                Rotate.InVisiable();

                IsRun = true;
                m_Timer = 15;

                Circle.IsRun = true;

            });

        }
        else
        {
            IsRun = true;
            m_Timer = 15;
            Circle.IsRun = true;

        }

    }

    private void Update()
    {
        //游戏开始 -time 倒计时
        if (IsRun)
        {
            if (m_Timer > 0)
            {
                m_Timer -= Time.deltaTime;
                // The display truncates, so 14.7 seconds shows 14.
                FailTime.text = ((int)m_Timer).ToString();
            }
            // Below zero, the timer is clamped and shown as 0. DoFail then clears IsRun, so this
            // runs once.
            if (m_Timer < 0)
            {
                m_Timer = 0;
                FailTime.text = (m_Timer).ToString();
                DoFail("Pause");
            }
            if (IsIn)
            {
                // m_WaitTime falls from 1 while the spotlight stays on a dog. InVisCilcle resets
                // it, so the spotlight must stay about a second on one dog.
                if (m_WaitTime >= 0)
                {
                    m_WaitTime -= Time.deltaTime;
                }
                if (m_WaitTime < 0)
                {
                    if (isEnd == false)
                    {
                        // Compares the slot under the spotlight with the target slot. A wrong dog
                        // fails with the same "Pause" outcome as the timer.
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
    }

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
        // Sprite 0 is the neutral spotlight, 1 is used on success, and 2 on failure.
        CircleImage.sprite = CircleSprites[0];
        m_WaitTime = 1f;
    }


    //失败
    public override void DoFail(string operationName)
    {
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
        IsRun = false;

        isEnd = true;

        SoundManager.Instance.PlayEffect(SoundName.effect_Dog);
        UIRoot.Instance.m_LoadingBg.raycastTarget = true;
        Circle.IsRun = false;
        CircleImage.sprite = CircleSprites[1];

        //记录找到的狗
        GameDataManager.SaveCollect("Dog" + FoundDog, "1");
        Debug.Log("   找到狗     " + FoundDog);
        if (GameDataManager.GetCollectData("Dog0", false)
          && GameDataManager.GetCollectData("Dog1", false)
          && GameDataManager.GetCollectData("Dog2", false)
          && GameDataManager.GetCollectData("Dog3", false)
          && GameDataManager.GetCollectData("Dog4", false)
          && GameDataManager.GetCollectData("Dog5", false)
          && GameDataManager.GetCollectData("Dog6", false)
            )
        {
            AddCollect(11);
        }


        CoroutineManager.Instance.DelayStart(1f, () =>
        {
            this.gameObject.SetActive(false);
            Window_Result.Succ();
        });
    }
}
