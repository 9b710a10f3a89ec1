/*
 * Slides each part by a fixed offset per step and opens when every part's step count equals the
 * code in m_Key.
 */
using DG.Tweening;
using UnityEngine;
public class LockMoveBase : LockBase
{
    public RectTransform[] m_MoveTrans;
    public int m_MaxKey;
    public int[] m_Key;
    public Vector2 m_Distance;
    private Vector2[] m_RegionPos;
    int[] m_MyKey;
    void Start()
    {
        m_MyKey = new int[m_Key.Length];
        m_RegionPos = new Vector2[m_Triggers.Length];
        for (int i = 0; i < m_Triggers.Length; i++)
        {
            m_RegionPos[i] = m_MoveTrans[i].anchoredPosition;
        }
        Init();
    }
    public override void Btn_TriggerClick(int index)
    {
        // Steps wrap at m_MaxKey, so with 3 a part goes 0, 1, 2, 0 and tweens back to the position
        // recorded in Start.
        m_MyKey[index] = ++m_MyKey[index] % m_MaxKey;

        var distance = m_Distance * m_MyKey[index];
        m_MoveTrans[index].DOAnchorPos(m_RegionPos[index] + distance, 0.1f);
        for (int i = 0; i < m_MyKey.Length; i++)
        {
            if (m_MyKey[i] != m_Key[i])
            {
                return;
            }
        }
        LockOpen();
    }
}
