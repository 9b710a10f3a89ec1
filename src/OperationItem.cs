/*
 * Works like the get operation, but first checks that the m_Condition operation was recorded and
 * fails the current mission otherwise.
 */
using UnityEngine;
using UnityEngine.EventSystems;

public class OperationItem : OperationBase, IPointerClickHandler
{
    public virtual void OnPointerClick(PointerEventData eventData)
    {
        // Checked before the item check, so an unmet condition fails even with the right item
        // selected.
        if (!string.IsNullOrEmpty(m_Condition))
        {
            //如果有不满足的条件
            if (!GameDataManager.GetOperation(m_Condition))
            {
                // SendMessage calls DoFail(string) on the current mission object's components;
                // Mission8 and Mission9 open the fail window only for "Pause", so another
                // operation name ends their round without it.
                MissionManager.Instance.m_MissionNow.SendMessage("DoFail", m_OperationName);
                return;
            }
        }
        //如果需要选中物品
        //根据所需选定的物品，决定是否完成该操作   
        Window_Bag window_Bag = WindowManager.Instance.GetWindow<Window_Bag>(WindowName.Window_Bag);
        //根据物品来判断是否可操作
        if (!string.IsNullOrEmpty(m_NeedSelectItemName) && window_Bag.IsSelect(m_NeedSelectItemName) == false)
        {
            if (!string.IsNullOrEmpty(m_FailedTopTextId))
            {
                UIRoot.Instance.ShowTop(m_FailedTopTextId);
            }
            return;
        }

        //增加物品
        for (int i = 0; i < m_GetItemNames.Length; i++)
        {
            window_Bag.GetItem(GameDataManager.GetItemInfo(m_GetItemNames[i]), true);
        }
        //删除物品
        for (int i = 0; i < m_DeleteItemNames.Length; i++)
        {
            window_Bag.DeleteItem(m_DeleteItemNames[i]);
        }

        CompleteTween();
        //操作记录
        GameDataManager.SetOperation(m_OperationName);
        //解除选中
        window_Bag.UnSelect();
    }

}
