/*
 * Turns each dial by a fixed angle per click and opens once every dial's step count matches m_Key.
 */
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;
/// <summary>
/// 旋转解密类
/// </summary>
public class LockRotateBase : LockBase
{
    protected RectTransform[] m_Trans;
    public int m_MaxKey;
    public int[] m_Key;
    public int[] m_MyKey;
    protected float m_Power;//转动的角度
    public int m_Sign = -1;

    public override void Init(params string[] itemName)
    {
        base.Init(itemName);
        // With m_MaxKey 4 and the default sign of -1, each step is -90 degrees.
        m_Power = 360f / m_MaxKey * m_Sign;
        m_Trans = new RectTransform[m_Triggers.Length];
        // A code already set in the inspector is kept, and each dial is turned to match it before
        // play.
        if (m_MyKey == null || m_MyKey.Length <= 0)
        {
            m_MyKey = new int[m_Key.Length];
        }
        for (int i = 0; i < m_Triggers.Length; i++)
        {
            m_Trans[i] = m_Triggers[i].rectTransform;
            m_Trans[i].Rotate(new Vector3(0, 0, m_Power * m_MyKey[i]));
        }
    }
    public override void Btn_TriggerClick(int index)
    {
        m_MyKey[index] = ++m_MyKey[index] % m_MaxKey;
        // The tween adds the step to the current angle, so after m_MaxKey clicks the dial is back
        // at the angle where the count wraps to 0.
        m_Trans[index].DORotate(new Vector3(0, 0, m_Power), 0.1f, RotateMode.LocalAxisAdd);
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
