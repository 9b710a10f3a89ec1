/*
 * Handles a click that grants and removes bag items and applies the end state at once, with no
 * animation.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

public class OperationGet : OperationBase,IPointerClickHandler
{
    public virtual void OnPointerClick(PointerEventData eventData)
    {
        Window_Bag window_Bag = WindowManager.Instance.GetWindow<Window_Bag>(WindowName.Window_Bag);
        // A required item that is not selected stops the click after the optional failure text.
        if (!string.IsNullOrEmpty(m_NeedSelectItemName) && window_Bag.IsSelect(m_NeedSelectItemName) == false)
        {
            if (!string.IsNullOrEmpty(m_FailedTopTextId))
            {
                UIRoot.Instance.ShowTop(m_FailedTopTextId);
            }
            return;
        }
        // Items change before CompleteTween, then the operation is recorded and the selection
        // cleared.
        for (int i = 0; i < m_GetItemNames.Length; i++)
        {
            window_Bag.GetItem(GameDataManager.GetItemInfo(m_GetItemNames[i]), true);
        }
        for (int i = 0; i < m_DeleteItemNames.Length; i++)
        {
            window_Bag.DeleteItem(m_DeleteItemNames[i]);
        }
        //播放动画
        CompleteTween();
        //操作记录
        GameDataManager.SetOperation(m_OperationName);
        //解除选中
        window_Bag.UnSelect();
    }
}
