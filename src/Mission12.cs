/*
 * Runs a timed shooting mini-game. Holding button 0 starts a marker sliding back and forth and a
 * five-second fuse, and button 1 opens the target's mouth for as long as its animation lasts.
 * Releasing button 0 fires: where the marker stopped, and whether the mouth is still open, decide
 * between a hit and two kinds of miss, and holding too long ends in an explosion. DoFail and Succ
 * share the isEnd flag, so only the first outcome plays. Both block input through the loading
 * background's raycast target and open the result window after a delay.
 */
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;
using DG.Tweening.Core;

public class Mission12 : MissionBase
{
    public Image Gun;
    public Image MoveItem;
    public Image Eye;
    public Image Man;
    public Sprite[] ManSprites;
    public Image Mouth;
    public Image Scared;
    public Sprite MouthClosed;
    public PlayFrameBySprites MouthAnim;
    public PlayFrameBySprites Chew;
    public Image FlyCream;
    public Image MouthCream;
    public Image ClothesCream;
    public Image FaceCream;
    public Sprite[] GunSprites;
    public GameObject Explosion;

    /// <summary>
    /// Set by button 1 and cleared in MouthPlayEnd; KeyUp only allows a hit while it is true.
    /// </summary>
    bool IsMouthOpen;
    bool IsBeginCalculate;
    private float distance;
    private float lastDist;
    private float beginDist;
    private int touchCount;
    private Vector2 oldPosition1;
    private Vector2 oldPosition2;
    private Touch oldTouch1;
    private Touch oldTouch2;
    bool isShake;

    /// <summary>
    /// Fuse in seconds; it only counts down while isRun is true, that is while button 0 is held.
    /// </summary>
    float waitTime = 5f;

	// Use this for initialization
	void Start () {
        Input.multiTouchEnabled = true;

        // The marker loops linearly toward x = -315 and back, 0.75 s each way, forever. It is
        // paused at once so it only moves while button 0 is held.
        MoveItem.rectTransform.DOAnchorPos(new Vector2(-315, 0), 0.75f).SetEase(Ease.Linear).SetLoops(-1, LoopType.Yoyo);
        MoveItem.rectTransform.DOPause();
    }

    public override void CompleteTween()
    {
        // Accepts clicks again once the intro tween has finished.
        UIRoot.Instance.m_LoadingBg.raycastTarget = false;
    }

    // Update is called once per frame
    void Update () {
        
		if(isRun)
        {
            // Worked numbers: starting from 5 s, the gun starts shaking after 2 s of holding
            // (below 3) and the explosion fires after 5 s. isShake keeps the shake from being
            // restarted every frame.
            if(waitTime > 0)
            {
                waitTime -= Time.deltaTime;

                if(!isShake && waitTime < 3)
                {
                    // Resumes the tweens targeting the gun's rect transform, which stay paused
                    // until this point.
                    Gun.rectTransform.DOPlay();
                    isShake = true;
                }
            }

            // DoFail clears isRun and sets waitTime to 0, so this branch cannot fire a second
            // time.
            if(waitTime < 0)
            {
                DoFail("Explosion");
            }
           
        }
    }

    public override void KeyDown(MPointClick Item)
    {
        if(Item.Index == 0)
        {
            isRun = true;
            MoveItem.rectTransform.DOPlay();
        }
        else if(Item.Index == 1)
        {
            // Ignored while the mouth is already open, so a second press cannot restart the
            // animation before MouthPlayEnd runs.
            if(!IsMouthOpen)
            {
                IsBeginCalculate = true;
                IsMouthOpen = true;
                MouthAnim.Play();
            }
        }
    }

    public override void KeyUp(MPointClick Item)
    {
        // Once a result is showing, releasing the button must not fire again.
        if (isEnd)
        {
            return;
        }

        if (Item.Index == 0)
        {
            isRun = false;
            // Recoil punch on the gun lasting 1 s with a single vibration.
            Gun.rectTransform.DOPunchAnchorPos(new Vector2(Gun.rectTransform.anchoredPosition.x,Gun.rectTransform.anchoredPosition.y+ 400), 1, 1);

            if (!IsMouthOpen)
            {          
                
                 MoveItem.rectTransform.DOPause();
                // Blocks further clicks while the cream flies and the outcome plays.
                UIRoot.Instance.m_LoadingBg.raycastTarget = true;

                // With the mouth closed no position can hit. Above x = 45 the shot falls short
                // (ShortTime), and anything else flies past to y = 150 (LongTime).
                if (MoveItem.rectTransform.anchoredPosition.x > 45)
                 {
                     SoundManager.Instance.PlayEffect(SoundName.effect_Shoot);
                     FlyCream.rectTransform.DOAnchorPos(new Vector2(0, -160), 0.5f).OnComplete(() => {
                         DoFail("ShortTime");
                     });
                 }
                 else
                 {
                     SoundManager.Instance.PlayEffect(SoundName.effect_Shoot);
                     FlyCream.rectTransform.DOAnchorPos(new Vector2(0, 150), 1.0f).OnComplete(()=> {
                         DoFail("LongTime");
                     });
                 }
            }
            else
            {
               
                 MoveItem.rectTransform.DOPause();
                UIRoot.Instance.m_LoadingBg.raycastTarget = true;

                // Three bands on the marker's x. Above 45 the cream lands low at y = -160
                // (ShortTime); from -45 to 45 inclusive it reaches the mouth at y = 20 (Succ);
                // below -45 it overshoots to y = 150 (LongTime). For example, with the mouth open,
                // x = 30 wins, x = 60 falls short and x = -100 overshoots.
                if (MoveItem.rectTransform.anchoredPosition.x > 45)
                 {
                     SoundManager.Instance.PlayEffect(SoundName.effect_Shoot);
                     FlyCream.rectTransform.DOAnchorPos(new Vector2(0, -160), 0.5f).OnComplete(() => {
                         DoFail("ShortTime");
                     });
                 }
                 else if (MoveItem.rectTransform.anchoredPosition.x >= -45)
                 {
                     SoundManager.Instance.PlayEffect(SoundName.effect_Shoot);
                     FlyCream.rectTransform.DOAnchorPos(new Vector2(0, 20), 0.5f).OnComplete(() => {
                         Succ();
                     });
                 }
                 else
                 {
                     SoundManager.Instance.PlayEffect(SoundName.effect_Shoot);
                     FlyCream.rectTransform.DOAnchorPos(new Vector2(0, 150), 1.0f).OnComplete(() => {
                         DoFail("LongTime");
                     });
                 }
            }
        }
    }

    /// <summary>
    /// Puts the mouth back to its closed sprite and state so button 1 can open it again; until this
    /// runs, a shot can still hit.
    /// </summary>
    public void MouthPlayEnd()
    {
        IsMouthOpen = false;
        IsBeginCalculate = false;
        Mouth.sprite = MouthClosed;
        Debug.Log("嘴巴闭合");
    }

    /// <summary>
    /// Compares the Euclidean distance between each pair of points. It returns true only when the
    /// new distance is strictly greater, so equal distances return false.
    /// </summary>
    bool isEnlarge(Vector2 OldP1, Vector2 OldP2, Vector2 NewP1, Vector2 NewP2)
    {
        float oldLeng = Mathf.Sqrt((OldP1.x - OldP2.x) * (OldP1.x - OldP2.x) + (OldP1.y - OldP2.y) * (OldP1.y - OldP2.y));
        float newLeng = Mathf.Sqrt((NewP1.x - NewP2.x) * (NewP1.x - NewP2.x) + (NewP1.y - NewP2.y) * (NewP1.y - NewP2.y));

        if(oldLeng < newLeng)
        {
            return true;
        }
        else
        {
            return false;
        }

      
    }

    public override void DoFail(string operationName)
    {
        // base.DoFail runs before the isEnd guard, so it is reached even on a repeated call.
        base.DoFail(operationName);

        if (isEnd)
        {
            return;
        }
        isRun = false;
        isEnd = true;
        // Zeroing the fuse stops Update from counting any further.
        waitTime = 0;

        // Each miss hides the flying cream and shows cream on the clothes (short) or the face
        // (long). It also swaps in ManSprites[0] or [2] and shows the scared face, then opens the
        // fail window one second later.
        if (operationName == "ShortTime")
        {
            SoundManager.Instance.PlayEffect(SoundName.effect_ManScared);
            FlyCream.InVisiable();
            ClothesCream.Visiable();
            Mouth.InVisiable();
            Eye.InVisiable();
            Man.sprite = ManSprites[0];
            Scared.Visiable();

            CoroutineManager.Instance.DelayStart(1, () =>
            {
                Window_Result.Fail();
            });
        }
        else if (operationName == "LongTime")
        {
            SoundManager.Instance.PlayEffect(SoundName.effect_ManScared);
            FlyCream.InVisiable();
            FaceCream.Visiable();
            Mouth.InVisiable();
            Eye.InVisiable();
            Man.sprite = ManSprites[2];
            Scared.Visiable();

            CoroutineManager.Instance.DelayStart(1, () =>
            {
                Window_Result.Fail();
            });
        }
        else if(operationName == "Explosion")
        {
            // Only the explosion outcome grants collectible 18.
            AddCollect(18);
            SoundManager.Instance.PlayEffect(SoundName.effect_Shoot);
            SoundManager.Instance.PlayEffect(SoundName.effect_ManScared);
            SoundManager.Instance.PlayEffect(SoundName.effect_Explosion);
            Explosion.SetActive(true);
            Gun.sprite = GunSprites[0];
            Scared.Visiable();
            Mouth.InVisiable();

            CoroutineManager.Instance.DelayStart(1, () =>
            {
                Window_Result.Fail();
            });
        }
    }

    public override void Succ()
    {
        // Same order as in DoFail: the base call comes before the isEnd guard.
        base.Succ();
        if (isEnd)
        {
            return;
        }
        isEnd = true;
        UIRoot.Instance.m_LoadingBg.raycastTarget = true;
        FlyCream.InVisiable();
        MouthCream.Visiable();
        // Timeline after a hit: at 0.5 s the mouth gives way to the chewing animation, and at 1.5
        // s the eye is hidden and the man switches to ManSprites[1]. At 3 s the mission object is
        // deactivated and the success window opens.
        CoroutineManager.Instance.DelayStart(0.5f, () => {
            Mouth.InVisiable();
            MouthCream.InVisiable();
            Chew.GetComponent<Image>().Visiable();
            Chew.Play();

        });

        CoroutineManager.Instance.DelayStart(1.5f, () => {

            Chew.GetComponent<Image>().Visiable();
            Eye.InVisiable();
            Man.sprite = ManSprites[1];
        });
        CoroutineManager.Instance.DelayStart(3, () =>
        {
            gameObject.SetActive(false);
            Window_Result.Succ();
        });
    }
}
