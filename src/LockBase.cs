/*
 * Base of the puzzle locks. A lock is a pop, opened from a bag item.
 * Each trigger's button calls Btn_TriggerClick, which the locks override; LockOpen marks the lock
 * solved and closes it.
 */
using UnityEngine.UI;

public class LockBase : PopBase
{
    public Image[] m_Triggers;

    protected string m_BagItemName;

    public bool m_LockOpend { get; private set; }

    public virtual void Btn_TriggerClick(int index)
    {
    }

    public void LockOpen()
    {
        m_LockOpend = true;
        Btn_Close();
    }
}
