/* Part of the player stand-in: what the bag prefab's grid layout group does in Unity. It places the
   active bag items in rows of five, in sibling order, each frame before drawing. */
using UnityEngine;

public class BagLayout : MonoBehaviour
{
    public Vector2 m_Cell = new Vector2(120, 100);
    public int m_Columns = 5;

    private void LateUpdate()
    {
        int k = 0;
        for (int i = 0; i < transform.childCount; i++)
        {
            var child = transform.GetChild(i) as RectTransform;
            if (child == null || !child.gameObject.activeSelf) continue;
            child.anchoredPosition = new Vector2((k % m_Columns - (m_Columns - 1) / 2f) * m_Cell.x, 50 - k / m_Columns * m_Cell.y);
            k++;
        }
    }
}
