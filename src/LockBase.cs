/*
 * Base of the puzzle locks. A lock is a pop: opened from a bag item, Init keeps that item's name.
 * Each trigger's button calls Btn_TriggerClick, which the locks override; LockOpen marks the lock
 * solved and closes it.
 */
using UnityEngine.UI;

public class LockBase : PopBase
{
    public Image[] m_Triggers;

    protected string m_BagItemName;

    public bool m_LockOpend { get; private set; }

    public override void Init(params string[] itemName)
    {
        base.Init(itemName);
        if (itemName.Length > 0)
        {
            m_BagItemName = itemName[0];
        }
    }

    public virtual void Btn_TriggerClick(int index)
    {
    }

    public void LockOpen()
    {
        m_LockOpend = true;
        Btn_Close();
    }
}
