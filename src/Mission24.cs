/*
 * Plays the six-move follow game with two additions. The four direction buttons are shuffled and
 * rotated to match the code each one sends. m_CollectRandom holds the mirror of every Mom move,
 * with up and down swapped and left and right swapped. Start builds both. End scores the player's
 * clicks against the mirror for a collectible, then checks them against Mom's moves to pass or
 * fail the round. Playback, timer and endings otherwise follow the same path: CompleteTween starts
 * Mom, End opens input, the sixth click starts Man's replay, and two passed rounds call Succ.
 */
using System.Collections;
using UnityEngine;
using DG.Tweening;

public class Mission24:MissionBase
{
    private float m_PlaySpd = 0.2f;
    /// <summary>
    /// The four direction codes. After shuffling in Start, entry i is the code that button i sends.
    /// </summary>
    int[] m_BtnRandom = { 0, 1, 2, 3 };
    int[] m_Random = new int[6];
    /// <summary>
    /// For each step, the opposite of Mom's move under Begin's mapping of 0 up, 1 down, 2 left, 3
    /// right.
    /// </summary>
    int[] m_CollectRandom = new int[6];
    /// <summary>
    /// Clicks in order; Begin replays them as Man and End compares them.
    /// </summary>
    int[] m_Click = new int[6];
    System.Random rm = new System.Random();

    UnityEngine.UI.Image AnimImage;
    UnityEngine.Sprite[] AnimSprites;
    public UnityEngine.UI.Image Light;
    public UnityEngine.UI.Text FailTime;
    public UnityEngine.UI.Image[] Need;
    public UnityEngine.UI.Image[] YesOrNo;
    public UnityEngine.Sprite[] YesOrNoSprite;
    /// <summary>
    /// Direction buttons, wired in Start. Start indexes m_BtnRandom by the same i, so at most four
    /// are expected.
    /// </summary>
    public UnityEngine.UI.Image[] m_BtnDirect;


    public UnityEngine.UI.Image Mom;
    public UnityEngine.UI.Image MomFail;
    public UnityEngine.Sprite MomStand;
    public UnityEngine.Sprite[] MomUp;
    public UnityEngine.Sprite[] MomDown;
    public UnityEngine.Sprite[] MomLeft;
    public UnityEngine.Sprite[] MomRight;

    public UnityEngine.UI.Image Man;
    public UnityEngine.Sprite ManStand;
    public UnityEngine.UI.Image KneelDownMan;
    public UnityEngine.Sprite[] ManUp;
    public UnityEngine.Sprite[] ManDown;
    public UnityEngine.Sprite[] ManLeft;
    public UnityEngine.Sprite[] ManRight;
    /// <summary>
    /// WhichPerson is 0 while Mom leads and 1 for the player's turn. m_RepeatTime is the step count
    /// per playback. IsRun blocks clicks. waitTime is the input countdown, where 0 means stopped.
    /// </summary>
    int WhichPerson = 0;
    int WhichAction = 0;
    int m_RepeatTime;
    bool IsRun;
    float waitTime;


    int ClickNumber = 0;
    int SuccNumber = 0;
    int StepIndex;
    void Start()
    {
        Light.DOFade(0, 0.5f).SetLoops(-1, LoopType.Yoyo);
        Light.DOPause();
        for (int i = 0; i < m_Random.Length; i++)
        {
            // Each move is 0 to 3; the upper bound of Next is exclusive.
            m_Random[i] = rm.Next(0, 4);
        }

        // Swaps 0 with 1 and 2 with 3, so m_Random 0,2,3 gives 1,3,2. Each log line prints the
        // step index with the mirrored direction.
        for (int i = 0; i < m_CollectRandom.Length; i ++)
        {
            switch (m_Random[i])
            {
                case 0:
                    {
                        m_CollectRandom[i] = 1;
                        Debug.Log(i+"   下");
                        break;
                    }
                case 1:
                    {
                        m_CollectRandom[i] = 0;
                        Debug.Log(i + "   上");
                        break;
                    }
                case 2:
                    {
                        m_CollectRandom[i] = 3;
                        Debug.Log(i + "   右");
                        break;
                    }
                case 3:
                    {
                        m_CollectRandom[i] = 2;
                        Debug.Log(i + "   左");
                        break;
                    }
            }
        }

        // After reordering by RandomSort, each button gets the code at its position. Its image is
        // rotated by 0, 180, 90 or -90 degrees for codes 0 to 3. Rotate adds to the current
        // rotation, which is why this runs only once, in Start.
        m_BtnRandom = Norvario.SDK.Tools.RandomSort(m_BtnRandom);
        for (int i = 0; i < m_BtnDirect.Length; i++)
        {
            switch (m_BtnRandom[i])
            {
                case 0:
                    {
                        // Each listener passes a literal, so no loop variable is captured.
                        m_BtnDirect[i].GetComponent<UnityEngine.UI.Button>().onClick.AddListener(()=> {
                            Btn_Direction(0);
                        });
                        break;
                    }
                case 1:
                    {                        
                        m_BtnDirect[i].rectTransform.Rotate(new Vector3(0,0,180));
                        m_BtnDirect[i].GetComponent<UnityEngine.UI.Button>().onClick.AddListener(() => {
                            Btn_Direction(1);
                        });
                        break;
                    }
                case 2:
                    {
                        m_BtnDirect[i].rectTransform.Rotate(new Vector3(0, 0, 90));
                        m_BtnDirect[i].GetComponent<UnityEngine.UI.Button>().onClick.AddListener(() => {
                            Btn_Direction(2);
                        });
                        break;
                    }
                case 3:
                    {
                        m_BtnDirect[i].rectTransform.Rotate(new Vector3(0, 0, -90));
                        m_BtnDirect[i].GetComponent<UnityEngine.UI.Button>().onClick.AddListener(() => {
                            Btn_Direction(3);
                        });
                        break;
                    }
            }
        }
    }
    public override void CompleteTween()
    {
        // Turning off the background raycast lets taps reach the buttons. IsRun stays true until
        // Mom's first playback ends, so early clicks are ignored.
        UIRoot.Instance.m_LoadingBg.raycastTarget = false;
        IsRun = true;
        CoroutineManager.Instance.DelayStart(1, () =>
        {
            m_RepeatTime = m_Random.Length;
            Play();
        });

    }
    private void Update()
    {
        // The text shows the truncated count, so 2.7 s shows "2". Dropping below zero calls
        // DoFail, which resets the value to 0 so the timeout fires once.
        if (waitTime > 0)
        {
            waitTime -= Time.deltaTime;
            FailTime.text = ((int)waitTime).ToString();
        }
        if (waitTime < 0)
        {
            DoFail("Wrong");
        }
    }
    public void Btn_Direction(int index)
    {
        if (IsRun)
        {
            return;
        }
        SoundManager.Instance.PlayEffect(SoundName.effect_button);
        // The click is stored first. The sixth one, with ClickNumber reaching 6, stops the timer
        // and starts Man's replay; earlier ones restart the three seconds.
        m_Click[ClickNumber] = index;
        ClickNumber++;
        waitTime = 3;
        if (ClickNumber > m_Random.Length-1)
        {
            Light.DOPause();
            Light.Visiable();
            waitTime = 0;
            Play();
        }
    }
    public void Play()
    {
        IsRun = true;
        StartCoroutine(nameof(AnimStart));
    }
    public void Stop()
    {
        IsRun = false;
        StopCoroutine(nameof(AnimStart));
    }

    /// <summary>
    /// Selects the image and frame array for StepIndex, from m_Random for Mom or m_Click for Man,
    /// then advances StepIndex.
    /// </summary>
    void Begin()
    {
        if (WhichPerson == 0)
        {
            AnimImage = Mom;
            switch (m_Random[StepIndex])
            {
                case 0:
                    {
                        AnimSprites = MomUp;
                        break;
                    }
                case 1:
                    {
                        AnimSprites = MomDown;
                        break;
                    }
                case 2:
                    {
                        AnimSprites = MomLeft;
                        break;
                    }
                case 3:
                    {
                        AnimSprites = MomRight;
                        break;
                    }
            }
            StepIndex++;
        }
        else
        {
            AnimImage = Man;
            switch (m_Click[StepIndex])
            {
                case 0:
                    {
                        AnimSprites = ManUp;
                        break;
                    }
                case 1:
                    {
                        AnimSprites = ManDown;
                        break;
                    }
                case 2:
                    {
                        AnimSprites = ManLeft;
                        break;
                    }
                case 3:
                    {
                        AnimSprites = ManRight;
                        break;
                    }
            }
            StepIndex++;
        }
    }
    void End()
    {
        // After Mom's playback: input opens, StepIndex rewinds for the replay, and the
        // three-second timer and Light pulse start.
        if (WhichPerson == 0)
        {
            Mom.sprite = MomStand;
            IsRun = false;
            StepIndex = 0;

            WhichPerson = 1;
            waitTime = 3;
            Light.DOPlay();
        }
        else
        {
            // Counts positions where the click equals the mirrored move. Only all six earn
            // AddCollect(20). A mirrored code never equals the original, so a full match means
            // every click differs from Mom's, and the check below then fails the round with
            // "Wrong".
            int right = 0;

            for (int i = 0; i < m_Random.Length; i++)
            {
                if (m_Click[i]==m_CollectRandom[i])
                {
                    right++;
                }
            }
            if (right>=6)
            {
                base.AddCollect(20);
            }



            Man.sprite = ManStand;
            // The first differing position fails the mission.
            for (int i = 0; i < m_Random.Length; i++)
            {
                if (m_Click[i] != m_Random[i])
                {
                    DoFail("Wrong");
                    return;
                }
            }

            // After one second the round's marker is hidden and its YesOrNo slot shows sprite 0. A
            // second pass calls Succ; otherwise counters reset and a fresh sequence plays.
            CoroutineManager.Instance.DelayStart(1,()=> { 
                Need[SuccNumber].InVisiable();
                YesOrNo[SuccNumber].sprite = YesOrNoSprite[0];
                YesOrNo[SuccNumber].Visiable();

                SuccNumber++;
                if (SuccNumber>1)
                {
                    Succ();
                }
                else
                {
                    StepIndex = 0;
                    WhichPerson = 0;
                    ClickNumber = 0;
                    for (int i = 0; i < m_Random.Length; i++)
                    {
                        m_Random[i] = rm.Next(0, 4);
                    }
                    // The mirror is rebuilt from the new moves so the collect check stays aligned
                    // with them.
                    for (int i = 0; i < m_CollectRandom.Length; i++)
                    {
                        switch (m_Random[i])
                        {
                            case 0:
                                {
                                    m_CollectRandom[i] = 1;
                                    break;
                                }
                            case 1:
                                {
                                    m_CollectRandom[i] = 0;
                                    break;
                                }
                            case 2:
                                {
                                    m_CollectRandom[i] = 3;
                                    break;
                                }
                            case 3:
                                {
                                    m_CollectRandom[i] = 2;
                                    break;
                                }
                        }
                    }
                    Play();
                }
            });
        }
    }
    IEnumerator AnimStart()
    {

        // Runs m_RepeatTime steps of 0.2 s per frame at native size, then End decides what
        // follows.
        int i = m_RepeatTime;
        while (i != 0)
        {
            Begin();
            for (int j = 0; j < AnimSprites.Length; j++)
            {
                AnimImage.sprite = AnimSprites[j];
                AnimImage.SetNativeSize();
                if (AnimSprites[j] == MomStand)
                {
                    yield return new WaitForSeconds(0.2f);
                }
                else
                {
                    yield return new WaitForSeconds(0.2f);
                }
            }
            i--;

        }
        End();
    }


    public override void DoFail(string operationName)
    {
        base.DoFail(operationName);
        if (isEnd)
        {
            return;
        }
        IsRun = false;
        isEnd = true;
        UIRoot.Instance.m_LoadingBg.raycastTarget = true;
        waitTime = 0;
        Need[SuccNumber].InVisiable();
        YesOrNo[SuccNumber].sprite = YesOrNoSprite[1];
        YesOrNo[SuccNumber].Visiable();
        CoroutineManager.Instance.DelayStart(1, () => {
            Man.SetActive(false);
            KneelDownMan.SetActive(true);
        });
        if (operationName == "Wrong")
        {
            CoroutineManager.Instance.DelayStart(2, () => {
                Window_Result.Fail(2);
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
        UIRoot.Instance.m_LoadingBg.raycastTarget = true;
        waitTime = 0;
        CoroutineManager.Instance.DelayStart(1, () => {
            Mom.SetActive(false);
            MomFail.SetActive(true);
            SoundManager.Instance.PlayEffect(SoundName.effect_MomAngry);
        });
        CoroutineManager.Instance.DelayStart(2, () => {
            this.gameObject.SetActive(false);
            Window_Result.Succ(false);
        });

    }
}
