/*
 * On a pointer click, passes m_TextID to UIRoot.Instance.ShowTop.
 */
using UnityEngine;
using UnityEngine.EventSystems;

/// <summary>
/// 点击增加头部文本
/// </summary>
public class ShowTop: MonoBehaviour, IPointerClickHandler
{
    /// <summary>
    /// 做为文本ID
    /// </summary>
    public string m_TextID;

    public void OnPointerClick(PointerEventData eventData)
    {
        UIRoot.Instance.ShowTop(m_TextID);
    }
}
