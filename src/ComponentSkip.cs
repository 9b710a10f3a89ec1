/*
 * Offers a paid skip while enabled: the bag window shows a skip costing m_Consume, and accepting
 * it stores m_SkipID in PlayerPrefs and opens the lock on this object.
 */
using UnityEngine;

public class ComponentSkip : MonoBehaviour {

    public string m_SkipID;
    LockBase m_Lock;
    public int m_Consume = 10;

	// Use this for initialization
	void Start () {
        m_Lock = GetComponent<LockBase>();
	}
    private void Update()
    {
        // Polled each frame; once the lock opens by any means, this hides the skip and disables
        // itself.
        if (m_Lock.m_LockOpend)
        {
            enabled = false;
            WindowManager.Instance.GetWindow<Window_Bag>(WindowName.Window_Bag).HideSkip();
        }
    }
    private void OnEnable()
    {
        WindowManager.Instance.GetWindow<Window_Bag>(WindowName.Window_Bag).ShowSkip(m_Consume, m_SkipID, delegate
        {
            PlayerPrefs.SetInt(m_SkipID,1);

            m_Lock.LockOpen();
        });
    }

    private void OnDisable()
    {
        WindowManager.Instance.GetWindow<Window_Bag>(WindowName.Window_Bag).HideSkip();
    }
}
