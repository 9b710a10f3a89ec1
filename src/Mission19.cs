/*
 * Runs a sneak round where the boy only advances while the player holds input and must not be
 * walking while the girl looks. CompleteTween builds a paused five-second walk and scale tween
 * whose completion calls Succ; KeyDown resumes it and KeyUp pauses it, so five seconds of held
 * input reach the goal. Update drives the girl's cycle: a 3-second wait, a 1.5-second turning
 * animation, then 1 second of watching in which walking calls DoFail. On the first play a finger
 * guide is shown and the round only starts on the first press.
 */
using UnityEngine;
using DG.Tweening;
using UnityEngine.UI;

public class Mission19 : MissionBase
{
    public Image Girl;
    public Image GirlFound;
    public Image GirlSurprised;
    public Sprite[] GirlSprites;
    public PlayFrameBySprites GirlAnim;
    /// <summary>
    /// Seconds of walking needed to reach the goal.
    /// </summary>
    private float WalkTime = 5f;
    public Image Boy;
    public Image BoyJump;
    public Sprite[] BoySprites;
    public PlayFrameBySprites BoyAnim;
    private bool IsWalk;

    /// <summary>
    /// Each girl timer treats 0 as idle: it counts down while above 0 and fires once when it dips
    /// below, then sets itself to 0 so it doesn't fire again.
    /// </summary>
    private float GirlWaitTime = 3f;
    private float PlayWaitTime;
    private float GirlWatchTime;
    private Image AnimImage;
    private Sprite[] AnimSprites;
    private bool IsRun;
    /// <summary>
    /// Seconds the player must leave the boy untouched from the round's start to earn collectible
    /// 5; once IsMove is set it stops counting.
    /// </summary>
    private float StandTime = 10f;
    public Image[] Finger;
    private bool IsMove;

    public override void CompleteTween()
    {
        Boy.rectTransform.DOAnchorPos(new Vector2(-35, 215), WalkTime).SetEase(Ease.Linear).OnComplete(delegate ()
        {
            Succ();
        });
        Boy.rectTransform.DOScale(new Vector2(0.7f, 0.7f), WalkTime).SetEase(Ease.Linear);
        // DOPause pauses both tweens just created, so the boy waits for KeyDown.
        Boy.rectTransform.DOPause();

        // Only the first play shows the guide; saving the flag first means later plays take the
        // else branch.
        if (!GameDataManager.GetSetttingData("Guide" + 2, false))
        {
            GameDataManager.SaveSetting("Guide" + 2, "1");
            Finger[0].Visiable();
            Finger[1].Visiable();
            Finger[0].rectTransform.DOAnchorPos(new Vector2(Finger[0].rectTransform.anchoredPosition.x - 10, Finger[0].rectTransform.anchoredPosition.y + 10), 0.5f).OnComplete(delegate ()
            {
                UIRoot.Instance.m_LoadingBg.raycastTarget = false;
                Finger[2].Visiable();
                // In this branch IsRun stays false, so the girl's cycle only begins when KeyDown
                // sets it.
                Finger[2].rectTransform.DOScale(new Vector2(1f, 1f), 1).SetLoops(-1);

            });
        }
        else
        {
            UIRoot.Instance.m_LoadingBg.raycastTarget = false;
            IsRun = true;
        }
    }

    private void Update()
    {
        if(!IsRun)
        {
            return;
        }

        if(GirlWaitTime > 0f)
        {
            GirlWaitTime -= Time.deltaTime;
        }

        // Example: the girl turns at 3 seconds, watches from 4.5 to 5.5 seconds, then the cycle
        // restarts.
        if(GirlWaitTime < 0)
        {
            GirlWaitTime = 0;
            GirlAnim.Play();
            PlayWaitTime = 1.5f;
        }

        if(PlayWaitTime > 0f)
        {
            PlayWaitTime -= Time.deltaTime;
        }

        if(PlayWaitTime < 0)
        {
            PlayWaitTime = 0;
            Girl.gameObject.SetActive(false);
            GirlFound.SetActive(true);
            GirlAnim.Stop();
            GirlWatchTime = 1;
        }

        if(GirlWatchTime > 0)
        {
            GirlWatchTime -= Time.deltaTime;
            // DoFail is reached from here every frame the boy walks while watched, but its isEnd
            // guard makes only the first call act.
            if(IsWalk)
            {
                DoFail("GirlFound");
            }
        }

        if(GirlWatchTime < 0)
        {
            // Stops the girl from returning to her idle pose after the round has ended.
            if (isEnd)
            {
                return;
            }

            GirlWaitTime = 3f;
            GirlWatchTime = 0;
            Girl.SetActive(true);
            GirlFound.SetActive(false);
        }

        if(StandTime > 0 && !IsMove)
        {
            StandTime -= Time.deltaTime;
        }
        // Set to 0 after firing so the collectible is granted once.
        if(StandTime < 0)
        {
            base.AddCollect(5);
            StandTime = 0;
        }
    }

    public override void KeyDown(MPointClick Item)
    {
        // IsMove is never cleared, so the StandTime bonus is impossible after the first press.
        IsMove = true;
        for(int i = 0; i < Finger.Length; i++)
        {
            Finger[i].DOComplete();
            Finger[i].InVisiable();
        }
        // Setting IsRun here starts the girl's cycle when the guide branch left it off.
        IsRun = true;
        BoyAnim.Play();
        Boy.rectTransform.DOPlay();
        IsWalk = true;
        SoundManager.Instance.PlayEffectLoop(SoundName.effect_ManWalk);
    }

    public override void KeyUp(MPointClick Item)
    {
        // The loop sound stops before the isEnd check, so a release after the round ends still
        // silences it.
        SoundManager.Instance.StopEffectLoop();

        if (isEnd)
        {
            return;
        }
        BoyAnim.Stop();
        Boy.rectTransform.DOPause();
        IsWalk = false;
    }

    public override void DoFail(string operationName)
    {
        base.DoFail(operationName);
        if (isEnd)
        {
            return;
        }
        UIRoot.Instance.m_LoadingBg.raycastTarget = true;
        isEnd = true;
        IsWalk = false;
        SoundManager.Instance.StopEffectLoop();
        // Zeroing all three timers leaves every girl phase idle, so Update changes nothing
        // further.
        GirlWaitTime = 0f;
        PlayWaitTime = 0;
        GirlWatchTime = 0;
        BoyAnim.Stop();
        GirlAnim.Stop();
        Boy.rectTransform.DOPause();
        GirlSurprised.SetActive(false);

        if (operationName == "GirlFound")
        {
            // Being caught grants collectible 4, hides the boy for the jump image and opens fail
            // window 1 after a second.
            base.AddCollect(4);
            SoundManager.Instance.PlayEffect(SoundName.effect_ManScared);
            Boy.InVisiable();
            BoyJump.gameObject.SetActive(true);
            CoroutineManager.Instance.DelayStart(1f, delegate ()
            {
                Window_Result.Fail(1);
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
        UIRoot.Instance.m_LoadingBg.raycastTarget = true;
        isEnd = true;
        SoundManager.Instance.PlayEffect(SoundName.effect_GirlScared);
        IsWalk = false;
        SoundManager.Instance.StopEffectLoop();
        GirlWaitTime = 0f;
        PlayWaitTime = 0;
        GirlWatchTime = 0;
        BoyAnim.Stop();
        GirlAnim.Stop();
        Boy.rectTransform.DOPause();
        // The boy is set to his first sprite and the girl swapped for her surprised image before
        // the success window opens a second later.
        Boy.sprite = BoySprites[0];
        Girl.SetActive(false);
        GirlSurprised.SetActive(true);

        CoroutineManager.Instance.DelayStart(1f, delegate ()
        {
            base.gameObject.SetActive(false);
            Window_Result.Succ(false);
        });
    }
}
