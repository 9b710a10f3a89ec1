/*
 * Hands the panel to MissionManager.OpenPanel through Btn_Open, while Open and Close only show or
 * hide the GameObject.
 */
using UnityEngine;

public class PanelBase : MonoBehaviour
{
    public bool[] m_IsDrakOpenClose = new bool[2];
    public virtual void Btn_Open()
    {
        MissionManager.Instance.OpenPanel(this);
    }
    public virtual void Init()
    { }
    public virtual void Open()
    {
        gameObject.SetActive(true);
    }
    public virtual void Close()
    {
        gameObject.SetActive(false);
    }
}
