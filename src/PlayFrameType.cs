/*
 * Chooses how frame playback repeats once it reaches the end.
 */
using UnityEngine;

public enum PlayFrameType
{
    Forward,  //循环往复前进
    PingPong, //前进后退往复
}
