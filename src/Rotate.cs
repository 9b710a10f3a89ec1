/*
 * Spins the object steadily about its Y axis.
 */
using UnityEngine;

public class Rotate : MonoBehaviour
{
    Vector3 angle;
    // Use this for initialization
    void Start()
    {
        angle = this.transform.eulerAngles;
    }

    // Update is called once per frame
    void Update()
    {
        // Scaling by deltaTime holds the spin at 100 degrees per second on any frame rate.
        angle.y += Time.deltaTime * 100.0f;
        this.transform.eulerAngles = angle;
    }
}
