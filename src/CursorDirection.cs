/*
 * Names the four directions a cursor can point toward.
 */
using UnityEngine;

public enum CursorDirection
{
    Down,
    Up,
    Left,
    Right,
}
