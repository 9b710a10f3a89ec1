/*
 * Cycles each trigger through m_Sprites on click and opens when every trigger's sprite index
 * equals m_Key.
 */
using UnityEngine;
using UnityEngine.UI;
/// <summary>
/// 贴图解密类
/// </summary>
public class LockSpriteBase : LockBase
{
    public Sprite[] m_Sprites;
    /// <summary>
    /// 密码
    /// </summary>
    public int[] m_Key;
    /// <summary>
    /// 玩家当前数据
    /// </summary>
    public int[] m_MyKey;

    public override void Init(params string[] itemName)
    {
        base.Init(itemName);
        // A code preset in the inspector is kept and shown; otherwise all triggers start at sprite
        // 0.
        if (m_MyKey == null || m_MyKey.Length <= 0)
        {
            m_MyKey = new int[m_Key.Length];
        }
        for (int i = 0; i < m_Triggers.Length; i++)
        {
            m_Triggers[i].sprite = m_Sprites[m_MyKey[i]];
        }
    }
    public override void Btn_TriggerClick(int index)
    {
        // Wraps at the sprite count, so three sprites cycle 0, 1, 2, 0.
        m_MyKey[index] = ++m_MyKey[index] % m_Sprites.Length;
        m_Triggers[index].sprite = m_Sprites[m_MyKey[index]];
        for (int i = 0; i < m_MyKey.Length; i++)
        {
            if (m_MyKey[i] != m_Key[i])
            {
                return;
            }
        }
        LockOpen();
    }
    /// <summary>
    /// Sets every trigger back to sprite 0 without checking the code.
    /// </summary>
    public void LockReset()
    {
        // 还原为原始密码
        for (int i = 0; i < m_Triggers.Length; i++)
        {
            m_MyKey[i] = 0;
            m_Triggers[i].sprite = m_Sprites[m_MyKey[i]];
        }
    }
}
