/*
 * Lets the player pick two triggers and swap their sprites, opening when the resulting order
 * matches any string in m_Key. m_SlectIndex holds the first pick between clicks, and -1 means
 * nothing is picked.
 */
using System;
using UnityEngine;
using UnityEngine.UI;
public class LockSwapSprite : LockBase
{
    public Sprite[] m_Sprites;
    public string[] m_Key;
    public int[] m_MyKey;
    public bool m_LimitNear = true;

    int m_SlectIndex = -1;
    public override void Init(params string[] itemName)
    {
        base.Init(itemName);
        if (m_MyKey == null || m_MyKey.Length <= 0)
        {
            m_MyKey = new int[m_Triggers.Length];
        }
        for (int i = 0; i < m_Triggers.Length; i++)
        {
            m_Triggers[i].sprite = m_Sprites[m_MyKey[i]];
        }
    }

    public override void Btn_TriggerClick(int index)
    {
        if (m_SlectIndex == -1)
        {
            m_SlectIndex = index;
            m_Triggers[index].color = Color.grey;
        }
        else
        {
            // With m_LimitNear set, only neighbours one index apart can swap, and a farther click
            // moves the grey pick to that trigger instead. Clicking the picked trigger again swaps
            // it with itself and clears the pick.
            if (m_LimitNear && Mathf.Abs(m_SlectIndex - index) > 1)
            {
                m_Triggers[m_SlectIndex].color = Color.white;
                m_Triggers[index].color = Color.grey;
                m_SlectIndex = index;
            }
            else
            {
                int swapKey = m_MyKey[m_SlectIndex];
                m_MyKey[m_SlectIndex] = m_MyKey[index];
                m_MyKey[index] = swapKey;
                m_Triggers[m_SlectIndex].sprite = m_Sprites[m_MyKey[m_SlectIndex]];
                m_Triggers[index].sprite = m_Sprites[m_MyKey[index]];
                m_Triggers[m_SlectIndex].color = Color.white;
                m_SlectIndex = -1;
                string keyText = string.Empty;
                // The order is written as decimal digits without separators, so sprite indices 2,
                // 0, 1 give "201".
                for (int j = 0; j < m_MyKey.Length; j++)
                {
                    keyText += m_MyKey[j];
                }
                for (int i = 0; i < m_Key.Length; i++)
                {
                    if (keyText.Equals(m_Key[i]))
                    {
                        LockOpen();
                        return;
                    }
                }
            }
        }
    }
}
