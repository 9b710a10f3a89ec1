/*
 * Shows the top text for m_TextID each time this component is enabled.
 */
using UnityEngine;

public class ComponentEnableShowTop : MonoBehaviour{
	public string m_TextID;
    private void OnEnable()
    {
        UIRoot.Instance.ShowTop(m_TextID);
    }
}
