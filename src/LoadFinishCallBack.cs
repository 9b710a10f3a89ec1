/*
 * Callback type that is handed an asset when its load finishes.
 */
using UnityEngine;

public delegate void LoadFinishCallBack(UnityEngine.Object Asset);
