/*
 * Chooses whether a game animation plays once or loops briefly.
 */
using UnityEngine;


public enum GameAnimType
{
    PlayOnce,
    ShortLoop
}
