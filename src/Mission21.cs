/*
 * Runs a level where holding a key walks the boy toward the girl while she keeps turning to look
 * and mice run across. The boy's path is one tween that CompleteTween builds and pauses at once.
 * KeyDown plays it and KeyUp pauses it, so five seconds of holding in total reach its end and call
 * Succ. Update drives every cycle with countdown fields: the head wobble, the girl's
 * turn-and-watch cycle and the mouse runs. Being seen while walking, or touched by a mouse through
 * MouseCollider, calls DoFail, which, like Succ, zeroes those timers so Update starts nothing
 * more.
 */
using UnityEngine;
using DG.Tweening;
using UnityEngine.UI;

public class Mission21 : MissionBase
{
    public Image Girl;
    public RectTransform GirlHead;
    public Image GirlSurprised;
    public Image GirlFound;
    public Sprite[] GirlNormal;
    public Sprite[] GirlRotate;
    public PlayFrameBySprites GirlAnim;
    public Image Boy;
    public Image BoyJump;
    public GameObject[] BoyFall;
    public Sprite[] BoySprites;
    public PlayFrameBySprites BoyAnim;
    public Image[] MouseLeft;
    public Image[] MouseRight;

    /// <summary>
    /// HasGoTime sums the seconds spent walking, and MouseMove uses it to choose which mice may
    /// run.
    /// </summary>
    private bool IsWalk;
    private float PlayWaitTime;
    private float GirlWatchTime;
    private float HasGoTime;
    /// <summary>
    /// Countdown timers: each one fires once it drops below zero and is then reloaded. A timer left
    /// at exactly 0 does nothing, which is how DoFail and Succ stop them.
    /// </summary>
    private float WalkTime = 5f;
    private float GirlHeadTime = 1.5f;
    private float GirlWaitTime = 3f;
    private float MouseMoveTime = 2f;
    private Image AnimImage;
    private Sprite[] AnimSprites;
    private bool IsMove = false;
    private float SuccTime = 0f;
    System.Random rm = new System.Random();
    private int LeftOrRight;
    private int MouseIndex;
    /// <summary>
    /// StandTime counts down only until the first KeyDown, since IsMove is never cleared. Ten
    /// seconds of standing still at the start unlock achievement 5.
    /// </summary>
    private float StandTime = 10f;
    public override void CompleteTween()
    {
        UIRoot.Instance.m_LoadingBg.raycastTarget = false;
        Boy.rectTransform.DOAnchorPos(new Vector2(-35, 215), WalkTime).SetEase(Ease.Linear).OnComplete(() =>
        {
            Succ();
        });
        Boy.rectTransform.DOScale(new Vector2(0.7f, 0.7f), WalkTime).SetEase(Ease.Linear);
        // DOPause acts on every tween of the RectTransform, so the move and the scale both wait
        // for the first KeyDown.
        Boy.rectTransform.DOPause();
        GirlAnim.Play();
        isRun = true;
    }
     
    void Update()
    {
        if (!isRun)
            return;
        if (IsWalk)
        {
            HasGoTime += Time.deltaTime;
        }
        if (MouseMoveTime > 0f)
        {
            MouseMoveTime -= Time.deltaTime;
        }
        if (MouseMoveTime < 0f)
        {
            MouseMove();
            MouseMoveTime = 3f;
        }
        if (GirlHeadTime > 0f)
        {
            GirlHeadTime -= Time.deltaTime;
        }
        if (GirlHeadTime < 0f)
        {
           
            GirlHeadMove();
             GirlHeadTime = 2f;
           
        }
        if (GirlWaitTime > 0f)
        {
            GirlWaitTime -= Time.deltaTime;
        }
        // After three seconds the girl switches to her turning frames. Then, 1.5 seconds later,
        // she is shown facing the boy for one second.
        if (GirlWaitTime < 0f)
        {
            GirlWaitTime = 0f;
            GirlAnim.m_SpriteList = GirlRotate;
            PlayWaitTime = 1.5f;

        }
        if (PlayWaitTime > 0f)
        {
            PlayWaitTime -= Time.deltaTime;
        }
        if (PlayWaitTime < 0f)
        {
            PlayWaitTime = 0f;
            GirlHead.DOComplete();
            Girl.SetActive(false);
            GirlFound.SetActive(true); 
            GirlWatchTime = 1f;
        }

        if (GirlWatchTime > 0f)
        {
            GirlWatchTime -= Time.deltaTime;
            // Any frame of the one-second watch with the key held fails the level, not only the
            // frame she turns.
            if (IsWalk)
            {
                DoFail("GirlFound");
            }
               
        }
        if (GirlWatchTime < 0f)
        {
            if (isEnd)
                return;
            GirlWaitTime = 3f;
            GirlWatchTime = 0f;
            GirlAnim.m_SpriteList = GirlNormal;
            Girl.SetActive(true);
            GirlFound.SetActive(false);
            GirlAnim.Play();
        }
        if (StandTime > 0f)
        {
            if (!IsMove)
                StandTime -= Time.deltaTime;
        }
        if (StandTime < 0f)
        {
            AddCollect(5);
            StandTime = 0f;
        }
        // SuccTime counts every running frame, and a win after eight or more seconds unlocks
        // achievement 7.
        SuccTime += Time.deltaTime;
    } 
    void GirlHeadMove()
    {
        GirlHead.DOLocalRotate(new Vector3(0, 0, 5f), 0.5f).SetEase(Ease.Linear).SetLoops(2, LoopType.Yoyo); 
    }

    /// <summary>
    /// The first run comes two seconds after the start and then one every three seconds. The
    /// allowed indices narrow as the boy walks: 0 to 2 up to 1s, 1 or 2 up to 2.5s, and only 2 up
    /// to 4s. Past 4s the previous index is kept. For example, HasGoTime 1.8 gives Next(1,3), so
    /// index 1 or 2.
    /// </summary>
    void MouseMove()
    {
        if (HasGoTime <= 1f)
        {
            MouseIndex = rm.Next(0, 3);
        }
        else if (HasGoTime <= 2.5f)
        {
            MouseIndex = rm.Next(1, 3);
        }
        else if (HasGoTime <= 4f)
        {
            MouseIndex = rm.Next(2, 3);
        }
        // LeftOrRight stays set after the run, and DoFail reads it to choose the fall pose.
        LeftOrRight = rm.Next(0, 2);
        if (LeftOrRight == 0)
        {
            Vector2 Begin = new Vector2(MouseLeft[MouseIndex].rectTransform.anchoredPosition.x, MouseLeft[MouseIndex].rectTransform.anchoredPosition.y);
            MouseLeft[MouseIndex].Visiable();
            // The callbacks read MouseIndex when they run. The jump and the run together take two
            // seconds, which ends before the next MouseMove three seconds later. Restoring Begin
            // puts the mouse back so it can run again.
            MouseLeft[MouseIndex].rectTransform.DOJumpAnchorPos(new Vector2(MouseLeft[MouseIndex].rectTransform.anchoredPosition.x, MouseLeft[MouseIndex].rectTransform.anchoredPosition.y + 10), 10f, 3, 1f).OnComplete(() =>
            {
                MouseLeft[MouseIndex].rectTransform.DOAnchorPos(new Vector2(390, MouseLeft[MouseIndex].rectTransform.anchoredPosition.y), 1f).OnComplete(() =>
                {
                    MouseLeft[MouseIndex].InVisiable();
                    MouseLeft[MouseIndex].rectTransform.anchoredPosition = Begin;
                });
            });
        }
        else
        {
            Vector2 Begin = new Vector2(MouseRight[MouseIndex].rectTransform.anchoredPosition.x, MouseRight[MouseIndex].rectTransform.anchoredPosition.y);
            MouseRight[MouseIndex].Visiable();
            MouseRight[MouseIndex].rectTransform.DOJumpAnchorPos(new Vector2(MouseRight[MouseIndex].rectTransform.anchoredPosition.x, MouseRight[MouseIndex].rectTransform.anchoredPosition.y + 10), 10f, 3, 1f).OnComplete(() =>
            {
                MouseRight[MouseIndex].rectTransform.DOAnchorPos(new Vector2(-390, MouseRight[MouseIndex].rectTransform.anchoredPosition.y), 1f).OnComplete(() =>
                {
                    MouseRight[MouseIndex].InVisiable();
                    MouseRight[MouseIndex].rectTransform.anchoredPosition = Begin;
                });
            });
        }
    }
    public override void KeyDown(MPointClick Item)
    {
        IsMove = true;
        BoyAnim.Play();
        Boy.rectTransform.DOPlay();
        IsWalk = true;
      
        SoundManager.Instance.PlayEffectLoop(SoundName.effect_ManWalk);
    }
    /// <summary>
    /// The walk loop stops before the isEnd check, so releasing the key after the end still
    /// silences it.
    /// </summary>
    public override void KeyUp(MPointClick Item)
    {
        SoundManager.Instance.StopEffectLoop();
        if (isEnd)
            return;
        BoyAnim.Stop();
        Boy.rectTransform.DOPause();
        IsWalk = false;
    }
    public override void DoFail(string operationName)
    {
        // base.DoFail runs before the isEnd guard, so every call reaches it, repeats included.
        base.DoFail(operationName);
        if (isEnd)
            return;
        UIRoot.Instance.m_LoadingBg.raycastTarget = true;
        isEnd = true;
        IsWalk = false;
        SoundManager.Instance.StopEffectLoop();
        GirlWaitTime = 0f;
        PlayWaitTime = 0f;
        GirlWatchTime = 0f;
        GirlHeadTime = 0f;
        MouseMoveTime = 0f;
        BoyAnim.Stop();
        GirlAnim.Stop();
        Boy.rectTransform.DOPause();
        GirlSurprised.SetActive(false);
        // Being seen gives achievement 4, swaps the boy for his jumping pose and opens Fail(1)
        // after one second.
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
        else if (operationName == "Mouse")//3
        {
            // MouseKnock is kept in PlayerPrefs across plays, so the fifth knock and every one
            // after it unlock achievement 6.
            GameDataManager.MouseKnock++;
            if (GameDataManager.MouseKnock > 4)
                AddCollect(6);
            SoundManager.Instance.PlayEffect(SoundName.effect_ManFall);
            Boy.InVisiable();
            // A mouse from MouseLeft shows BoyFall[1], and one from MouseRight shows BoyFall[0].
            if (LeftOrRight == 0)
            {
                BoyFall[1].SetActive(true); 
            }
            else
            {
                BoyFall[0].SetActive(true); 
                
            }
            CoroutineManager.Instance.DelayStart(1.5f, () =>
            {
                Window_Result.Fail(3);
            });
        }
    }
    public override void Succ()
    {
        // Succ has the same guard as DoFail, so only the first of the two to reach it ends the
        // level.
        base.Succ();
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
        MouseMoveTime = 0f;
        BoyAnim.Stop();
        GirlAnim.Stop();
        Boy.rectTransform.DOPause();
        Boy.sprite = BoySprites[0];
        GirlFound.SetActive(false);
        Girl.SetActive(false);
        GirlSurprised.SetActive(true);
        if (SuccTime >= 8f)
        {
            AddCollect(7);
        }
        // The level is hidden and the win result opens after one second.
        CoroutineManager.Instance.DelayStart(1f, () =>
        {
            gameObject.SetActive(false);
            Window_Result.Succ(false);
        });
    }
}
/// <summary>
/// Fails the given mission with "Mouse" when a collider tagged "Gamer" enters this object's
/// trigger.
/// </summary>
public class MouseCollider : MonoBehaviour
{
    public MissionBase Miss;
    public int index;
    void OnTriggerEnter2D(Collider2D other)
    {
        if(other.tag=="Gamer")
        {
            Miss.DoFail("Mouse");
        }
    }
}
