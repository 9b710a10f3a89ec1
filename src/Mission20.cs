/*
 * Runs a sneak-past mini-game: the boy advances along a paused 5-second tween only while the key
 * is held, while Update drives a repeating cycle in which the girl idles, plays a warning
 * animation and then watches. Holding the key during the one-second watch window ends in DoFail,
 * and finishing the tween ends in Succ. Each timer in Update is a one-shot countdown: a positive
 * value counts down, a negative value fires its step once, and zero leaves it idle. DoFail and
 * Succ freeze the cycle by zeroing every timer.
 */
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening; 

public class Mission20 : MissionBase
{
    public Image Girl;
    public RectTransform GirlHead;
    public Image GirlSurprised;
    public Image GirlFound;
    public Sprite[] GirlSprites;
    public PlayFrameBySprites GirlAnim;
    public Image Boy;
    public Image BoyJump;
    public Sprite[] BoySprites;
    public PlayFrameBySprites BoyAnim;

    private bool IsWalk;
    private float PlayWaitTime;
    private float GirlWatchTime;
    private float WalkTime = 5f;
    private float GirlHeadTime = 1.5f;
    private float GirlWaitTime = 3f;
    /// <summary>
    /// Counts down only until the first KeyDown sets IsMove, and nothing in this class clears
    /// IsMove, so the bonus needs 10 seconds of waiting before ever moving.
    /// </summary>
    private float StandTime = 10f;
    private Image AnimImage;
    private Sprite[] AnimSprites;
    private bool IsMove = false;
    public override void CompleteTween()
    {
        UIRoot.Instance.m_LoadingBg.raycastTarget = false;
        Boy.rectTransform.DOAnchorPos(new Vector2(-35, 215), WalkTime).SetEase(Ease.Linear).OnComplete(() =>
        {
            Succ();
        });
        Boy.rectTransform.DOScale(new Vector2(0.7f, 0.7f), WalkTime).SetEase(Ease.Linear);
        // Pauses both tweens just created, so the boy stays put until KeyDown resumes them;
        // progress builds only during held time, so 5 seconds of holding, split over any number of
        // presses, reaches the end point and calls Succ.
        Boy.rectTransform.DOPause();
        isRun = true;
    }
    
    void Update()
    {
        if (!isRun)
            return;
        if (GirlHeadTime > 0f)
        {
            GirlHeadTime -= Time.deltaTime;
        }
        if (GirlHeadTime < 0f)
        {
            GirlHeadMove();
            // Re-arms the head wobble every 2 seconds after the first one at 1.5 seconds.
            GirlHeadTime = 2f;      
        }
        if (GirlWaitTime > 0f)
        {
            GirlWaitTime -= Time.deltaTime;
        }
        if (GirlWaitTime < 0f)
        {
            GirlWaitTime = 0f;
            GirlAnim.Play();
            // Warning phase: after 3 calm seconds the girl animates for 1.5 seconds before she
            // turns to look.
            PlayWaitTime = 1.5f;
        }
        if (PlayWaitTime > 0f)
        {
            PlayWaitTime -= Time.deltaTime;
        }
        if(PlayWaitTime<0f)
        {
            PlayWaitTime = 0f;
            // Snaps any running head wobble to its end before the girl is swapped for the watching
            // image.
            GirlHead.DOComplete();
            Girl.gameObject.SetActive(false);
            GirlFound.SetActive(true); 
            GirlAnim.Stop();
            // Opens the 1-second window in which holding the key gets the boy caught.
            GirlWatchTime = 1f;
        }
        if (GirlWatchTime > 0f)
        {
            GirlWatchTime -= Time.deltaTime;
            if (IsWalk)
            {
                // Fires on the first caught frame only, since DoFail zeroes GirlWatchTime and sets
                // isEnd.
                DoFail("GirlFound");
            }
        }
        if(GirlWatchTime<0f)
        {
            // Once the mission has ended, the watching image stays up instead of the cycle
            // restarting.
            if (isEnd)
                return;
            // Restarts the cycle: 3 s idle, 1.5 s warning and 1 s watching, so one round lasts
            // about 5.5 seconds.
            GirlWaitTime = 3f;
            GirlWatchTime = 0f; 
            Girl.gameObject.SetActive(true); 
            GirlFound.SetActive(false);
        }
        if(StandTime>0f)
        {
            if (!IsMove)
                StandTime -= Time.deltaTime;
        }
        if(StandTime<0f)
        {
            AddCollect(5);
            StandTime = 0f;
        }
    }
 
    void GirlHeadMove()
    {
        // Rotates to 5 degrees over 0.5 seconds and yoyos back, one second per wobble.
        GirlHead.DOLocalRotate(new Vector3(0, 0, 5f), 0.5f).SetEase(Ease.Linear).SetLoops(2, LoopType.Yoyo);
    }
    public override void KeyDown(MPointClick Item)
    {
        IsMove = true;
        BoyAnim.Play();
        Boy.rectTransform.DOPlay(); 
        IsWalk = true;
        SoundManager.Instance.PlayEffectLoop(SoundName.effect_ManWalk);
    }
    public override void KeyUp(MPointClick Item)
    {
        SoundManager.Instance.StopEffectLoop();
        // The walking sound stops even after the end, but stopping the animation and tween is then
        // left to DoFail or Succ.
        if (isEnd)
            return; 
        BoyAnim.Stop();
        Boy.rectTransform.DOPause();
        IsWalk = false;
    }
    public override void DoFail(string operationName)
    {
        base.DoFail(operationName);
        if (isEnd)
            return;
        UIRoot.Instance.m_LoadingBg.raycastTarget = true;
        isEnd = true;
        IsWalk = false;
        SoundManager.Instance.StopEffectLoop();
        // Zeroing every timer leaves each Update step idle, so the girl's cycle stops where it is.
        GirlWaitTime = 0f;
        PlayWaitTime = 0f;
        GirlWatchTime = 0f;
        GirlHeadTime = 0f;
        BoyAnim.Stop();
        GirlAnim.Stop();
        Boy.rectTransform.DOPause();
        GirlSurprised.SetActive(false);
        // Being seen walking grants collectible 4, swaps the boy for the jumping image and opens
        // result 1 after one second.
        if (operationName == "GirlFound")//1
        {
            AddCollect(4);
            SoundManager.Instance.PlayEffect(SoundName.effect_ManScared);
            Boy.InVisiable();
            BoyJump.gameObject.SetActive(true);
            CoroutineManager.Instance.DelayStart(1f, () =>
             {
                 Window_Result.Fail(1);
             });
        }
        
    }
    public override void Succ()
    {
        base.Succ();
        // Reached through the walk tween's OnComplete; this guard keeps the ending below from
        // running twice.
        if (isEnd)
            return;
        UIRoot.Instance.m_LoadingBg.raycastTarget = true;
        isEnd = true;
        SoundManager.Instance.PlayEffect(SoundName.effect_GirlScared); 
        IsWalk = false;
        SoundManager.Instance.StopEffectLoop();
        GirlWaitTime = 0f;
        PlayWaitTime = 0f;
        GirlWatchTime = 0f;
        GirlHeadTime = 0f;
        BoyAnim.Stop(); 
        GirlAnim.Stop();
        Boy.rectTransform.DOPause();
        // Resets the boy to his first sprite so he stops mid-stride.
        Boy.sprite = BoySprites[0];
        Girl.SetActive(false);
        GirlSurprised.SetActive(true); 
        CoroutineManager.Instance.DelayStart(1f, () =>
        {
            gameObject.SetActive(false);
            Window_Result.Succ(false);
        });
    }
}
