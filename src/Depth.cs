/*
 * Three layering levels whose underlying values rise from Down to Top.
 */
using UnityEngine;

public enum Depth
{
    Down,
    Mid,
    Top,
}
