/*
 * Completes an operation on click when no bag item is required or the required item is selected; a
 * wrong selection shows a hint instead and grants, removes and records nothing.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

public class OperationClick : OperationBase, IPointerClickHandler
{
    public string m_CantDoTopText;
    public string m_SelectItemTipName;
    public Image m_showHideImage;
    public void OnPointerClick(PointerEventData eventData)
    {
        //如果需要选中物品
        if (!string.IsNullOrEmpty(m_NeedSelectItemName))
        {
            Window_Bag window_Bag = WindowManager.Instance.GetWindow<Window_Bag>(WindowName.Window_Bag);
            //如果选中指定物品  根据物品来判断是否可操作
            if (window_Bag.IsSelect(m_NeedSelectItemName))
            {
                CompleteTween();
            }
            else
            {
                //提示关卡
                if (!string.IsNullOrEmpty(m_SelectItemTipName))
                {
                    // With a tip item set, the cannot-do text appears only while that tip item is
                    // selected; other wrong selections stay silent.
                    if (window_Bag.IsSelect(m_SelectItemTipName))
                    {
                        if (!string.IsNullOrEmpty(m_CantDoTopText))
                        {
                            UIRoot.Instance.ShowTop(m_CantDoTopText);
                        }
                    }
                }
                else
                {
                    if (!string.IsNullOrEmpty(m_CantDoTopText))
                    {
                        UIRoot.Instance.ShowTop(m_CantDoTopText);
                    }
                }
                // Unity's implicit bool treats an unassigned image as false; when set, the hint
                // image shows for 4 seconds even if no text was shown.
                if (m_showHideImage)
                { 
                    m_showHideImage.Visiable();
                    CoroutineManager.Instance.DelayStart(4,delegate { m_showHideImage.InVisiable(); });
                }
                
                return;
            }
        }
        else
        {
            CompleteTween();
        }
    }
}
