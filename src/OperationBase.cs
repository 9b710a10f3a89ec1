/*
 * Holds the configuration shared by clickable operations: a condition, the operation name, a
 * required bag item, items to grant or remove, and images and objects to change. CompleteTween
 * applies the end state and fires m_EventTriggerComplete, Complete applies the same end state
 * without the event, and FlipTween reverses the image parts. Subclasses call these from click
 * handlers or tween callbacks.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

public class OperationBase : MonoBehaviour
{
    /// <summary>
    /// Name of an earlier recorded operation that must exist before acting; OperationItem reads it.
    /// </summary>
    [Header("条件")]
    public string m_Condition;

    [Tooltip("参数名称")]
    public string m_OperationName;
    /// <summary>
    /// Bag item that must be selected in Window_Bag; empty means none is required.
    /// </summary>
    public string m_NeedSelectItemName;
    /// <summary>
    /// Text ID shown on top when the required item is missing; empty shows nothing.
    /// </summary>
    public string m_FailedTopTextId;

    public string[] m_GetItemNames;
    public string[] m_DeleteItemNames;

    public Image[] m_RayCastFalseImages;
    public Image[] m_RayCastTrueImages;
    public Image[] m_HideImages;
    public Image[] m_ShowImages;
    public Image[] m_InVisiableImages;
    public Image[] m_VisiableImages;

    public GameObject[] m_ActiveTrue;
    public GameObject[] m_ActiveFalse;

    [Tooltip("已经完成的回调")]
    public EventTrigger m_EventTriggerComplete;

    public virtual void Init()
    {

    }
    //已经发生过之后
    public virtual void CompleteTween()
    {
        for (int x = 0; x < m_HideImages.Length; x++)
        {
            m_HideImages[x].Hide();
        }
        for (int x = 0; x < m_ShowImages.Length; x++)
        {
            // Activated before Show so an inactive object can take part.
            m_ShowImages[x].gameObject.SetActive(true);
            m_ShowImages[x].Show();
        }
        for (int x = 0; x < m_VisiableImages.Length; x++)
        {
            m_VisiableImages[x].Visiable();
        }
        for (int x = 0; x < m_InVisiableImages.Length; x++)
        {
            m_InVisiableImages[x].InVisiable();
        }
        for (int x = 0; x < m_RayCastTrueImages.Length; x++)
        {
            m_RayCastTrueImages[x].raycastTarget = true;
        }
        for (int x = 0; x < m_RayCastFalseImages.Length; x++)
        {
            m_RayCastFalseImages[x].raycastTarget = false;
        }
        for (int x = 0; x < m_ActiveTrue.Length; x++)
        {
            m_ActiveTrue[x].SetActive(true);
        }
        for (int x = 0; x < m_ActiveFalse.Length; x++)
        {
            m_ActiveFalse[x].SetActive(false);
        }
        // Fired only here, not by Complete or FlipTween.
        if (m_EventTriggerComplete != null)
        {
            m_EventTriggerComplete.Invoke();
        }
    }
    /// <summary>
    /// Same end state as CompleteTween, but the hide and show lists use InVisiable and Visiable
    /// instead of Hide and Show, and no completion event fires.
    /// </summary>
    public virtual void Complete()
    {
        for (int x = 0; x < m_HideImages.Length; x++)
        {
            m_HideImages[x].InVisiable();
        }
        for (int x = 0; x < m_ShowImages.Length; x++)
        {
            m_ShowImages[x].gameObject.SetActive(true);
            m_ShowImages[x].Visiable();
        }
        for (int x = 0; x < m_VisiableImages.Length; x++)
        {
            m_VisiableImages[x].Visiable();
        }
        for (int x = 0; x < m_InVisiableImages.Length; x++)
        {
            m_InVisiableImages[x].InVisiable();
        }
        for (int x = 0; x < m_RayCastTrueImages.Length; x++)
        {
            m_RayCastTrueImages[x].raycastTarget = true;
        }
        for (int x = 0; x < m_RayCastFalseImages.Length; x++)
        {
            m_RayCastFalseImages[x].raycastTarget = false;
        }
        for (int x = 0; x < m_ActiveTrue.Length; x++)
        {
            m_ActiveTrue[x].SetActive(true);
        }
        for (int x = 0; x < m_ActiveFalse.Length; x++)
        {
            m_ActiveFalse[x].SetActive(false);
        }
    }
    /// <summary>
    /// 逆向动画
    /// </summary>
    public virtual void FlipTween()
    {
        // Mirrors the image steps of CompleteTween; m_ActiveTrue, m_ActiveFalse and the completion
        // event are left untouched.
        for (int x = 0; x < m_HideImages.Length; x++)
        {
            m_HideImages[x].Show();
        }
        for (int x = 0; x < m_ShowImages.Length; x++)
        {
            m_ShowImages[x].Hide();
        }
        for (int x = 0; x < m_VisiableImages.Length; x++)
        {
            m_VisiableImages[x].InVisiable();
        }
        for (int x = 0; x < m_InVisiableImages.Length; x++)
        {
            m_InVisiableImages[x].Visiable();
        }
        for (int x = 0; x < m_RayCastTrueImages.Length; x++)
        {
            // Raycast flags swap back, e.g. an image CompleteTween made clickable becomes
            // unclickable again.
            m_RayCastTrueImages[x].raycastTarget = false;
        }
        for (int x = 0; x < m_RayCastFalseImages.Length; x++)
        {
            m_RayCastFalseImages[x].raycastTarget = true;
        }
    }
}

/// <summary>
/// Wraps an operation array in a serializable class so it can be an element of another serialized
/// array.
/// </summary>
[System.Serializable]
public class ChapterOperationDatas
{
    public OperationBase[] m_ChapterOperationDatas;
}

/// <summary>
/// Pairs an image with a rotation value.
/// </summary>
[System.Serializable]
public class TransformRotate
{
    public Image m_RotateImages;
    public Vector3 m_Rotate;
}
