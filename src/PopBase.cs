/*
 * Opens and closes a popup through MissionManager; Open also moves it to the front of its
 * siblings.
 */
using DG.Tweening;
using UnityEngine;

public class PopBase : MonoBehaviour
{
    private bool m_Init = false;
    public bool m_ShowBG = true;
    public virtual void Init(params string[] Paramters)
    {
        m_Init = true;
    }
    void Start()
    {
        // Init sets m_Init, so Start skips its own call when Init has already run. Overrides must
        // call base.Init to keep this working.
        if (m_Init)
        {
            return;
        }
        Init();
    }
    public virtual void Btn_Open()
    {
        MissionManager.Instance.OpenPop(this);
    }
    public virtual void Btn_Close()
    {
        MissionManager.Instance.ClosePop();
    }
    public virtual void Open()
    {
        transform.SetAsLastSibling();
        gameObject.SetActive(true);
    }
    public virtual void Close()
    {
        gameObject.SetActive(false);
    }
}
