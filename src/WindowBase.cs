/*
 * Base for UI windows: Init records the window's name, Open activates the object and moves it to
 * the end of its parent, and Close deactivates it.
 */
using UnityEngine;
using UnityEngine.UI;

public class WindowBase : MonoBehaviour
{
    public Depth m_Depth;

    public WindowName m_WindowName { get; private set; }

    public virtual void Init(WindowName Name)
    {
        m_WindowName = Name;
    }

    public virtual void Open()
    {
        if (!this.gameObject.activeInHierarchy)
            this.gameObject.SetActive(true);
        // The last sibling is drawn on top of its UI siblings.
        this.transform.SetAsLastSibling();
    }

    public virtual void Close()
    {
        if (this.gameObject.activeInHierarchy)
            this.gameObject.SetActive(false);
    }

    public void Btn_CloseWindow()
    {
    	SoundManager.Instance.PlayEffect(SoundName.effect_button);
        Close();
    }



}
