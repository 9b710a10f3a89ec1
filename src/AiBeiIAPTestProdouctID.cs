/*
 * Lists five test ware identifiers, numbered one through five explicitly.
 */
using UnityEngine;

public enum AiBeiIAPTestProdouctID
{
    WARES_ID_1 = 1,
    WARES_ID_2 = 2,
    WARES_ID_3 = 3,
    WARES_ID_4 = 4,
    WARES_ID_5 = 5,
}
