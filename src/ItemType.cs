/*
 * Classifies puzzle items by kind, with Normal as the zero default.
 */
using UnityEngine;

public enum ItemType
{
    Normal,
    BagPop,
    Tip,
    Combi,
    Split
}
