/*
 * Scrolls a digit column to its next value on each click and opens once every column matches
 * m_Key.
 */
using DG.Tweening;
using PathologicalGames;
using UnityEngine;
using UnityEngine.Advertisements;
public class LockSliderText : LockBase
{
    public RectTransform[] m_ContentTrans;
    public int m_MaxKey = 10;
    public int[] m_Key;
    int[] m_MyKey;
    public float m_ItemSpace;
    void Start()
    {
        m_MyKey = new int[m_Key.Length];
    }
    public override void Btn_TriggerClick(int index)
    {
        m_MyKey[index] = ++m_MyKey[index] % m_MaxKey;
        // With spacing 40, value 3 sits at y 120, and wrapping to 0 slides the column back to 0.
        var tween = m_ContentTrans[index].DOAnchorPosY(m_ItemSpace * m_MyKey[index], 0.1f);
        for (int i = 0; i < m_Key.Length; i++)
        {
            if (m_MyKey[i] != m_Key[i])
            {
                return;
            }
        }
        // The lock opens only after the final slide finishes.
        tween.OnComplete(() =>
            {
                LockOpen();
            }
        );
    }
}
