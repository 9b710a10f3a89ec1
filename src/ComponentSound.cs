/*
 * Plays the named sound effect whenever this UI element receives a pointer click.
 */
using UnityEngine;
using UnityEngine.EventSystems;

public class ComponentSound : MonoBehaviour, IPointerClickHandler {

    public string m_SoundName;
    public void OnPointerClick(PointerEventData eventData)
    {
        SoundManager.Instance.PlayEffect(m_SoundName);
    }

}
