/* Test helpers: the game started once per process through the player's own scene, each test begun
   from the start screen with fresh data (BackToStart, deleting data) and its windows made anew, as at a
   first start, and the player's command lines run as a player types them. */
using System;
using System.Collections;
using System.IO;
using System.Reflection;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

public static class Play
{
    static readonly string s_Save = Path.Combine(Path.GetTempPath(), "game-tests-" + Environment.ProcessId);

    static Play()
    {
        Commands.Listen();
    }

    // The start screen, with no progress saved.
    public static void Fresh()
    {
        GameScene.Load(s_Save);
        GameManager.Instance.BackToStart();
        WindowManager.Instance.GetWindow<Window_Start>(WindowName.Window_Start).Btn_DeleteData();
        // The windows made anew, as at a first start.
        var windows = (IDictionary)typeof(WindowManager).GetField("m_Windows", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(WindowManager.Instance);
        foreach (WindowBase window in windows.Values)
            UnityEngine.Object.Destroy(window.gameObject);
        windows.Clear();
        GameManager.Instance.BackToStart();
        LanguageManager.Instance.GetLanguageInfo();
        GameDataManager.GamePause(1, true);
        Host.SetAcceleration(Vector3.zero);
        Host.SetTouches(new Touch[0]);
        Host.Frame();
    }

    // Runs the player's lines and returns what it printed.
    public static string Do(params string[] lines)
    {
        StringWriter output = new StringWriter();
        Commands.Out = output;
        foreach (string line in lines)
            Commands.Execute(line);
        return output.ToString();
    }

    public static T Window<T>(WindowName name) where T : WindowBase
    {
        return WindowManager.Instance.GetWindow<T>(name);
    }

    // A won mission (number 1..24): the success sound and window, the mission saved as finished, the
    // first medal and the next mission unlocked.
    public static void AssertWon(int mission, string printed)
    {
        Assert.Contains("[sound] effect_success", printed);
        AssertWon(mission);
    }

    // A won mission, without its sound.
    public static void AssertWon(int mission)
    {
        Window_Result result = Window<Window_Result>(WindowName.Window_Result);
        Assert.True(result.m_ResultGos[0].activeSelf);
        Assert.True(GameDataManager.GetSetttingData("MissionFinish" + (mission - 1)));
        Assert.Equal(1, GameDataManager.Medal);
        Assert.True(GameDataManager.GetSetttingData("MissionUnLock" + mission));
    }

    // A failed mission: the fail sound, the fail window with its first fail animation and the black line.
    public static void AssertFailed(string printed)
    {
        Window_Result result = Window<Window_Result>(WindowName.Window_Result);
        Assert.Contains("[sound] effect_failed", printed);
        Assert.True(result.m_ResultGos[1].activeSelf);
        Assert.True(result.m_FailAnim[0].gameObject.activeSelf);
        Assert.Equal(1f, result.BlackLine.color.a);
    }
}
