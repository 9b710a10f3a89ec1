/*
 * Names the tween animation kinds a caller can choose among.
 */
using UnityEngine;

public enum AnimType
{
    Move,
    PunchRotate,
    Rotate,
    Jump,
    Fade,

}
