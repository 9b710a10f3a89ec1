/*
 * Builds a paused DOTween sequence from AnimationInfo entries and plays it when clicked with the
 * required bag item selected. A click first grants and removes bag items, then plays the sequence
 * forward, records the operation and clears the selection. Finishing the sequence runs
 * CompleteTween, which applies the base state changes and fades canvas groups, and rewinding it
 * runs FlipTween to undo the base image changes.
 */
using DG.Tweening;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

//图片的各种动画
[System.Serializable]
public class AnimationInfo
{
    public AnimType m_AnimType;
    public Image m_Image;
    public RectTransform m_Trans;
    /// <summary>
    /// Target per type: anchored position for Move, punch or end rotation for PunchRotate and
    /// Rotate, local end position for Jump; Fade reads only z as the alpha.
    /// </summary>
    public Vector3 m_Value;
    /// <summary>
    /// Start time of this entry inside the sequence in seconds; entries whose windows overlap play
    /// together.
    /// </summary>
    public float m_Delay;
    public EventTrigger m_CallBack;
    public float m_Time = 1;
    /// <summary>
    /// Read only by PunchRotate.
    /// </summary>
    public int m_Vibrato = 10;
    public int m_Randomness = 90;
}
public class OperationAnimaion : OperationBase, IPointerClickHandler
{
    public AnimationInfo[] m_AnimInfos;
    public bool m_CanRewind;
    [Tooltip("执行动画之前把图片改为显示状态")]
    public Image m_BeforeAinmationShow;
    [Tooltip("动画完成后回调")]
    public EventTrigger m_EventTriggerCompleteTween;
    protected Sequence m_Tweener;

    public CanvasGroup[] m_CanvasGroupShow;
    public CanvasGroup[] m_CanvasGroupHide;

    int index = 0;
    void Start()
    {
        GenerateSequence();
    }
    public override void Init()
    {
        base.Init();
    }
    public virtual void GenerateSequence()
    {
        // Auto-kill is off so the sequence survives completion and can be replayed or rewound;
        // pausing keeps it from starting before a click.
        m_Tweener = DOTween.Sequence().SetAutoKill(false).Pause();
        for (int i = 0; i < m_AnimInfos.Length; i++)
        {
            int index = i;//完成回调对应各自的动画
            switch (m_AnimInfos[i].m_AnimType)
            {
                case AnimType.Move:
                    // Each case inserts one tween at its m_Delay, whose completion invokes that
                    // entry's m_CallBack when set.
                    m_Tweener.Insert(m_AnimInfos[i].m_Delay, m_AnimInfos[i].m_Trans.DOAnchorPos(m_AnimInfos[i].m_Value,m_AnimInfos[i].m_Time).OnComplete(
                        delegate
                        {
                            if(m_AnimInfos[index].m_CallBack != null)
                            {
                                m_AnimInfos[index].m_CallBack.Invoke();
                            }
                            index++;
                            Debug.Log("Tweener Move OnComplete");
                        }));
                    break;
                case AnimType.PunchRotate:
                    m_Tweener.Insert(m_AnimInfos[i].m_Delay, m_AnimInfos[i].m_Trans.DOPunchRotation(m_AnimInfos[i].m_Value, m_AnimInfos[i].m_Time,m_AnimInfos[i].m_Vibrato).OnComplete(
    delegate
    {
        if (m_AnimInfos[index].m_CallBack != null)
        {
            m_AnimInfos[index].m_CallBack.Invoke();
        }
        index++;
        Debug.Log("Tweener PunchRotate OnComplete");
    }));
                    break;
            case AnimType.Rotate:
                m_Tweener.Insert(m_AnimInfos[i].m_Delay, m_AnimInfos[i].m_Trans.DORotate(m_AnimInfos[i].m_Value, m_AnimInfos[i].m_Time).OnComplete(
delegate
{
    if (m_AnimInfos[index].m_CallBack != null)
    {
        m_AnimInfos[index].m_CallBack.Invoke();
    }
    index++;
    Debug.Log("Tweener Rotate OnComplete");
}));
                break;
                case AnimType.Jump:
                    // Jump uses a fixed jump power of 50 and a single jump.
                    m_Tweener.Insert(m_AnimInfos[i].m_Delay, m_AnimInfos[i].m_Trans.DOLocalJump(m_AnimInfos[i].m_Value,50,1, m_AnimInfos[i].m_Time).OnComplete(
     delegate
     {
         if (m_AnimInfos[index].m_CallBack != null)
         {
             m_AnimInfos[index].m_CallBack.Invoke();
         }
         index++;
         Debug.Log("Tweener Jump OnComplete");
     }));
                    break;
            case AnimType.Fade:
                    // Fade animates m_Image rather than m_Trans, so Fade entries need m_Image
                    // assigned.
                    m_Tweener.Insert(m_AnimInfos[i].m_Delay, m_AnimInfos[i].m_Image.DOFade(m_AnimInfos[i].m_Value.z, m_AnimInfos[i].m_Time).OnComplete(
     delegate
     {
         if (m_AnimInfos[index].m_CallBack != null)
         {
             m_AnimInfos[index].m_CallBack.Invoke();
         }
         index++;
         Debug.Log("Tweener Fade OnComplete");
     }));
                    break;
            }
        }

        // Fires when the whole sequence finishes, not per entry.
        m_Tweener.OnComplete(delegate {
            CompleteTween();
        });

        // Runs FlipTween when the sequence is rewound, reverting the base image changes.
        m_Tweener.OnRewind(delegate {
            FlipTween();
        });

    }
    public override void CompleteTween()
    {
        // Base state changes and m_EventTriggerComplete come before the fades and
        // m_EventTriggerCompleteTween.
        base.CompleteTween();
        for (int i = 0; i < m_CanvasGroupHide.Length; i++)
        {
            // DOComplete snaps any running tween on the group to its end, so the new one-second
            // fade starts from a settled value.
            m_CanvasGroupHide[i].DOComplete();
            m_CanvasGroupHide[i].DOFade(0, 1);
        }
        for (int i = 0; i < m_CanvasGroupShow.Length; i++)
        {
            m_CanvasGroupShow[i].gameObject.SetActive(true);
            m_CanvasGroupShow[i].DOComplete();
            m_CanvasGroupShow[i].DOFade(1, 1);
        }
        if (m_EventTriggerCompleteTween != null)
        {
            m_EventTriggerCompleteTween.Invoke();
        }
    }
    public virtual void OnPointerClick(PointerEventData eventData)
    {
        Window_Bag window_Bag = WindowManager.Instance.GetWindow<Window_Bag>(WindowName.Window_Bag);
        // Without the required item selected, only the failure text appears and nothing else
        // changes.
        if (!string.IsNullOrEmpty(m_NeedSelectItemName) && window_Bag.IsSelect(m_NeedSelectItemName) == false)
        {
            if (!string.IsNullOrEmpty(m_FailedTopTextId))
            {
                UIRoot.Instance.ShowTop(m_FailedTopTextId);
            }
            return;
        }
        for (int i = 0; i < m_GetItemNames.Length; i++)
        {
            window_Bag.GetItem(GameDataManager.GetItemInfo(m_GetItemNames[i]), true);
        }
        for (int i = 0; i < m_DeleteItemNames.Length; i++)
        {
            window_Bag.DeleteItem(m_DeleteItemNames[i]);
        }
        //播放动画
        m_Tweener.PlayForward();
        //操作记录
        GameDataManager.SetOperation(m_OperationName);
        //解除选中
        window_Bag.UnSelect();
    }
   
}
