/*
 * Runs a copy-the-moves mini-game: the mom performs four random directional moves, then the player
 * repeats them with direction buttons and the man replays the input. Start picks the moves,
 * CompleteTween starts the mom's playback after one second, and the AnimStart coroutine plays one
 * sprite sequence per step through Begin, then calls End. On the mom's turn End unlocks the
 * buttons and switches WhichPerson to the man; on the man's turn it compares input with moves and
 * calls Succ or DoFail. IsRun blocks the buttons while a playback runs, and waitTime fails the
 * round after 3 idle seconds.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;

public class Mission22 : MissionBase
{
    private int m_RepeatTime = 4;
    private float m_PlaySpd = 0.2f;
    /// <summary>
    /// Move codes 0 to 3 mean up, down, left and right, as in Begin's switches; m_Click holds the
    /// player's answers in the same codes.
    /// </summary>
    private int[] m_Random = new int[4];
    private int[] m_Click = new int[4];

    private Image AnimImage;
    private Sprite[] AnimSprites;

    public Image[] Need;
    public Image[] YesOrNo;

    public Sprite[] YesOrNoSprite;
    public Image Mom;
    public Image MomFail;
    public Sprite MomStand;
    public Sprite[] MomUp;
    public Sprite[] MomDown;
    public Sprite[] MomLeft;
    public Sprite[] MomRight;

    public Image Man;
    public Sprite ManStand;
    public Image KneelDownMan;
    public Sprite[] ManUp;
    public Sprite[] ManDown;
    public Sprite[] ManLeft;
    public Sprite[] ManRight;

    private int WhichPerson;
    private int WhichAction; 
    private bool IsRun;
    private float waitTime;
    System.Random rm = new System.Random();
    private int ClickNumber;
    void Start()
    {
        for (int i = 0; i < m_Random.Length; i++)
            m_Random[i] = rm.Next(0, 4);
    }
    public override void CompleteTween()
    {
        UIRoot.Instance.m_LoadingBg.raycastTarget = false;
        // Locks the direction buttons during the 1-second lead-in and the mom's demonstration.
        IsRun = true;
        CoroutineManager.Instance.DelayStart(1f, () =>
        {
            Play();
        }); 
    }
    void Update()
    {
        if (waitTime > 0f)
        {
            waitTime -= Time.deltaTime;
        }
        // Going past zero means 3 seconds passed without a click after the demo or the last click;
        // DoFail zeroes waitTime, so this fires once.
        if (waitTime < 0f)
        {
            DoFail("Wrong");
        }
    }
    public void Btn_Direction(int index)
    {
        if (IsRun)
            return;
        SoundManager.Instance.PlayEffect(SoundName.effect_button);
        // Each click fills the next answer slot and restarts the 3-second idle limit.
        m_Click[ClickNumber] = index;
        ClickNumber++;
        waitTime = 3f;
        // On the fourth click the timer is cleared and Play replays the answers; Play also sets
        // IsRun, so no fifth click can write past m_Click.
        if (ClickNumber > 3)
        {
            waitTime = 0f;
            Play();
        }
    }
    public void Play()
    {
        IsRun = true;
        // Started by name so Stop can end the same coroutine by name.
        StartCoroutine("AnimStart");
    }
    /// <summary>
    /// 停止播放
    /// </summary>
    public void Stop()
    {
        IsRun = false;
        StopCoroutine("AnimStart");
    }
    /// <summary>
    /// Index of the next move to play; Begin advances it, and End on the mom's turn resets it so
    /// the man's replay starts at the first answer.
    /// </summary>
    int StepIndex = 0;
    private void Begin()
    {
        if (WhichPerson == 0)
        {
            AnimImage = Mom;
            switch (m_Random[StepIndex])
            {
                case 0:
                    AnimSprites = MomUp;
                    break;
                case 1:
                    AnimSprites = MomDown;
                    break;
                case 2:
                    AnimSprites = MomLeft;
                    break;
                case 3:
                    AnimSprites = MomRight;
                    break;
            }
            StepIndex++;
        }
        else
        {
            AnimImage = Man;
            // On the man's turn the sprites follow the player's answers rather than the random
            // moves.
            switch (m_Click[StepIndex])
            {
                case 0:
                    AnimSprites = ManUp;
                    break;
                case 1:
                    AnimSprites = ManDown;
                    break;
                case 2:
                    AnimSprites = ManLeft;
                    break;
                case 3:
                    AnimSprites = ManRight;
                    break;
            }
            StepIndex++;
        }
    }
    private void End()
    {
        if (WhichPerson == 0)
        {
            Mom.sprite = MomStand;
            IsRun = false;
            StepIndex = 0;
            // Starts the 3-second limit for the first click and hands the next playback to the
            // man.
            waitTime = 3f;
            WhichPerson = 1;
        }
        else
        {
            Man.sprite = ManStand;
            for (int i = 0; i < 4; i++)
            {
                // The answer must match move by move, so {0,1,3,2} against {0,1,2,3} fails at the
                // third step.
                if (m_Click[i] != m_Random[i])
                {
                    DoFail("Wrong");
                    return;
                }
            }
            Succ();
        }
    }
    IEnumerator AnimStart()
    {
        for (int i = 0; i < m_RepeatTime; i++)
        {
            Begin();
            for (int j = 0; j < AnimSprites.Length; j++)
            {
                AnimImage.sprite = AnimSprites[j];
                AnimImage.SetNativeSize();
                // A MomStand frame holds for 0.4 seconds and every other frame for m_PlaySpd, so
                // five frames without it last 1 second.
                if (AnimSprites[j] == MomStand)
                {
                    yield return new WaitForSeconds(0.4f);
                }
                else
                {
                    yield return new WaitForSeconds(m_PlaySpd);
                }
            }

        }
        End();
    }
    public override void DoFail(string operationName)
    {
        base.DoFail(operationName);
        if (isEnd)
            return;
        IsRun = false;
        isEnd = true;
        UIRoot.Instance.m_LoadingBg.raycastTarget = true;
        waitTime = 0f;
        Need[0].InVisiable();
        // Shows the second YesOrNo sprite over the first need marker; Succ uses the first sprite
        // in the same spot.
        YesOrNo[0].sprite = YesOrNoSprite[1];
        YesOrNo[0].Visiable();
        CoroutineManager.Instance.DelayStart(1f, () =>
        {
            Man.SetActive(false);
            KneelDownMan.SetActive(true);
        });
        // Only "Wrong" opens result 2 after 2 seconds; the kneeling swap at 1 second happens for
        // any failure.
        if (operationName == "Wrong")//2
        {
            CoroutineManager.Instance.DelayStart(2f, () =>
            {
                Window_Result.Fail(2);
            }); 
        }
    }
    public override void Succ()
    {
        base.Succ();
        if (isEnd)
            return;
        IsRun = false;
        isEnd = true;
        UIRoot.Instance.m_LoadingBg.raycastTarget = true;
        waitTime = 0f;
        Need[0].InVisiable();
        YesOrNo[0].sprite = YesOrNoSprite[0];
        YesOrNo[0].Visiable();
        CoroutineManager.Instance.DelayStart(1f, () =>
        {
            Mom.SetActive(false);
            MomFail.SetActive(true);
            SoundManager.Instance.PlayEffect(SoundName.effect_MomAngry);
        });
        CoroutineManager.Instance.DelayStart(2f, () =>
        {
            gameObject.SetActive(false);
            Window_Result.Succ(false);
        });
        // The delayed result is already scheduled, so returning here only skips the bonus:
        // collectible 21 is added only when all four moves are left or right, e.g. {2,3,3,2}.
        for (int i = 0; i < m_Random.Length; i++)
        {
            if (m_Random[i] == 0 || m_Random[i] == 1)
                return;
        }
        AddCollect(21);
    }
}
