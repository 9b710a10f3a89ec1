/*
 * Plays a hold-to-charge shot. Pressing resumes a one-second linear fill of MoveItem and the
 * countdown, and releasing fires the cream. Releasing before the bar is full sends the cream low
 * and fails with "ShortTime", a full bar sends it to the mouth and calls Succ, and four seconds of
 * holding fail with "Explosion". Start builds the shake and fill tweens paused, so KeyDown and
 * KeyUp only resume and pause them.
 */
using DG.Tweening;
using DG.Tweening.Core;
using DG.Tweening.Plugins.Options;
using GALROLIA;
using Tayx.Graphy;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using UnityEngine.UI.Extensions;


/// <summary>
/// 皮肤科医生
/// </summary>
public class Mission10 : MissionBase
{

    /// <summary>
    /// 移动条
    /// </summary>
    public Image MoveItem;


    public Image Eye;

    public Image Man;

    /// <summary>
    /// Index 0 is for the cream-on-clothes ending, 1 for success and 2 for the cream-on-face
    /// ending, so at least three sprites are needed.
    /// </summary>
    public Sprite[] ManSprites;

    public PlayFrameBySprites Chew;

    public Image Mouth;

    public Image Scared;

    public Image FlyCream;

    public Image MouthCream;

    public Image ClothesCream;

    public Image FaceCream;

    public Image Gun;
    public Sprite[] GunSprites;

    public GameObject Explosion;

    #region PrivateFun

    /// <summary>
    /// Makes the shake start only once. waitTime begins at 4, so the first counting frame drops
    /// below 4 and the gun shakes as soon as the press begins.
    /// </summary>
    bool isShake;
    float waitTime = 4;

    bool isSucc;

    #endregion

    #region CoreFun

    private void Start()
    {
        // Gun shake of 0.5 s, 10 units along x, looping forever, paused at once so it waits for
        // Update.
        Gun.rectTransform.DOShakePosition(0.5f, new Vector3(-10, 0, 0), 10, 0, false, true).SetLoops(-1, LoopType.Incremental);
        Gun.rectTransform.DOPause();

        // Fills from the current amount to 1 in one second, paused until KeyDown.
        MoveItem.DOFillAmount(1, 1).SetEase(Ease.Linear);
        MoveItem.DOPause();
    }

    /// <summary>
    /// 播放飞入动画结束
    /// </summary>
    public override void CompleteTween()
    {
        // Only lets input through; isRun stays false until the first press.
        UIRoot.Instance.m_LoadingBg.raycastTarget = false;
    }

    #endregion

    #region GameFun

    private void Update()
    {


        if (!isRun) return;
        if (waitTime > 0)
        {
            waitTime -= Time.deltaTime;

            if (!isShake && waitTime < 4)
            {
                Gun.rectTransform.DOPlay();
                isShake = true;
            }
        }

        if (waitTime < 0)
        {
            DoFail("Explosion");
        }
    }

    public override void KeyDown(MPointClick Item)
    {
        MoveItem.DOPlay();
        isRun = true;
    }
    public override void KeyUp(MPointClick Item)
    {
        // Runs before the isEnd check, so every release stops the shake.
        Gun.rectTransform.DOPause();

        if (isEnd) return;
        isRun = false;
        MoveItem.DOPause();

        Gun.rectTransform.DOPunchAnchorPos(new Vector2(Gun.rectTransform.anchoredPosition.x, Gun.rectTransform.anchoredPosition.y + 400), 1, 1, 1, false);


        // From an empty bar, releasing after 0.7 s leaves 0.7 and shoots low; only a full second
        // of holding reaches 1 and hits the mouth.
        if (MoveItem.fillAmount < 1)
        {
            SoundManager.Instance.PlayEffect(SoundName.effect_Shoot);
            // The outcome is decided only when the 0.5 s flight completes.
            FlyCream.rectTransform.DOAnchorPos(new Vector2(0, -160f), 0.5f).OnComplete(() =>
            {
                DoFail("ShortTime");
            });
        }
        else
        {
            SoundManager.Instance.PlayEffect(SoundName.effect_Shoot);
            FlyCream.rectTransform.DOAnchorPos(new Vector2(0f, 20f), 0.5f).OnComplete(() =>
            {
                Succ();
            });
        }

    }

    public override void DoFail(string operationName)
    {
        // base.DoFail runs on every call, even after the round has ended.
        base.DoFail(operationName);

        if (isEnd) return;
        isRun = false;
        isEnd = true;

        waitTime = 0;
        UIRoot.Instance.m_LoadingBg.raycastTarget = true;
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

            return;
        }

        if (operationName == "LongTime")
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

            return;
        }

        if (operationName == "Explosion")
        {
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

            return;
        }


    }


    public override void Succ()
    {
        base.Succ();

        if (isEnd) return;
        isEnd = true;

        UIRoot.Instance.m_LoadingBg.raycastTarget = true;


        FlyCream.InVisiable();

        MouthCream.Visiable();

        // Success sequence: at 0.5 s the cream is swallowed and Chew plays, at 1.5 s the man
        // switches to ManSprites[1], and at 3 s the mission hides and shows the result.
        CoroutineManager.Instance.DelayStart(0.5f, () =>
        {
            Mouth.InVisiable();
            MouthCream.InVisiable();

            Chew.GetComponent<Image>().Visiable();

            Chew.Play();
        });

        CoroutineManager.Instance.DelayStart(1.5f, () =>
        {
            Chew.GetComponent<Image>().Visiable();

            Eye.InVisiable();

            Man.sprite = ManSprites[1];
        });

        CoroutineManager.Instance.DelayStart(3f, () =>
        {
            this.gameObject.SetActive(false);
            Window_Result.Succ();
        });

    }

    #endregion
}
