/*
 * Chooses what is done when frame playback ends, None by default.
 */
using UnityEngine;


public enum PlayFrameEndType
{
    None,
    Disable,
    Destroy,
    Event,
}
