/*
 * Counts calls to complete. From the needNumber-th call on, it deactivates closeObjects, activates
 * openObjects and invokes every UnityEvent in useRsult.
 */
using UnityEngine;
using UnityEngine.Events;

public class MulitComplete : MonoBehaviour
{
    /// <summary>
    /// The count is never reset, so every call after the threshold runs all three actions again.
    /// </summary>
    private int countNumber;
    public int needNumber;
    public GameObject[] closeObjects;
    public GameObject[] openObjects;
    public UnityEvent[] useRsult;
    

    public void complete()
    {
        countNumber++;
        if (countNumber>=needNumber)
        {
            for (int i = 0; i < closeObjects.Length; i++)
            {
                closeObjects[i].SetActive(false);
            }
            for (int i = 0; i < openObjects.Length; i++)
            {
                openObjects[i].SetActive(true);
            }
            for (int i = 0; i < useRsult.Length; i++)
            {
                useRsult[i].Invoke();
            }
        }
    }
}
