/*
 * Runs delayed actions on its own object, so they still run when the caller's object has been
 * hidden: after some seconds of scaled time (they wait while the game is paused), or next frame.
 */
using System;
using System.Collections;
using UnityEngine;

public class CoroutineManager : MonoBehaviour
{
    public static CoroutineManager Instance { get; private set; }

    void Awake()
    {
        Instance = this;
    }

    public void DelayStart(float time, Action action)
    {
        StartCoroutine(Delay(time, action));
    }

    public void DelayStart(Action action)
    {
        StartCoroutine(NextFrame(action));
    }

    private IEnumerator Delay(float time, Action action)
    {
        yield return new WaitForSeconds(time);
        action();
    }

    private IEnumerator NextFrame(Action action)
    {
        yield return null;
        action();
    }
}
