/*
 * Selects which purchase backend is in use, None being the default.
 */
using UnityEngine;

public enum IAPTYPE
{
    None,
    GoogleAndIos,
    AiBei,
}
