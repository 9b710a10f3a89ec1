/*
 * Names each UI window the game can open, beginning with the start screen.
 */
using UnityEngine;

public enum WindowName
{
    Window_Start,
    Window_Bag,
    Window_Result,
    Window_CW,
    Window_Pause,
    Window_Store,
    Window_Setting,
    Window_AlreadyBuyTip,
	Window_Collect,
	Window_Difficulty,
}
