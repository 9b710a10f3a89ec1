/* Tests of missions 10-12 (the cream gun), played through the player's prefabs from the start screen:
   the gun held and released at the time each mission's code means, too long, or with his mouth shut. */
using Xunit;

public class Missions10to12Tests
{
    /// <summary>
    /// Looked up on every access, so it gives the result window that is current when asserted.
    /// </summary>
    static Window_Result Result => Play.Window<Window_Result>(WindowName.Window_Result);

    [Fact]
    public void Mission10_HoldingTheGunUntilTheBarIsFullFeedsHim()
    {
        Play.Fresh();
        // Slot 9 is chosen from the start screen, which starts Mission10. The 4 s wait covers the
        // intro card.
        Play.Do("call Window_Start Btn_GameUnLockMiss 9", "call Window_Start Btn_SelectMission",
            "call Window_Start Btn_DifficultySelect 9", "call Window_Difficulty Btn_StartSimple", "wait 4");
        // Holding for 1.2 s fills the bar, and the release feeds him.
        Play.AssertWon(10, Play.Do("down Gun", "wait 1.2", "up Gun", "wait 4"));
    }

    [Fact]
    public void Mission10_HoldingTheGunTooLongExplodesIt()
    {
        Play.Fresh();
        GameManager.Instance.StartMission(MissionName.m9);
        // 4.2 s is too long a hold. The gun explodes, the fail panel shows, and Collect18 is
        // granted without the mission being finished.
        string printed = Play.Do("wait 4", "down Gun", "wait 4.2", "up Gun", "wait 1.5");
        Assert.Contains("[sound] effect_Explosion", printed);
        Assert.True(Result.m_ResultGos[1].activeSelf);
        Assert.True(GameDataManager.GetCollectData("Collect18"));
        Assert.False(GameDataManager.GetSetttingData("MissionFinish9"));
    }

    [Fact]
    public void Mission11_ReleasingWithTheMarkerAtTheCentreFeedsHimAndGrants19()
    {
        Play.Fresh();
        GameManager.Instance.StartMission(MissionName.m10);
        // A 0.15 s hold leaves the moving marker at the centre, and the logged position line
        // checked below is printed.
        string printed = Play.Do("wait 4", "down Gun", "wait 0.15", "up Gun", "wait 4");
        Assert.Contains("移动条位置   7", printed);
        Play.AssertWon(11, printed);
        Assert.True(GameDataManager.GetCollectData("Collect19"));
    }

    [Fact]
    public void Mission12_ReleasingAtTheCentreWhileHisMouthIsOpenFeedsHim()
    {
        Play.Fresh();
        GameManager.Instance.StartMission(MissionName.m11);
        // The mouth is clicked open before the gun is pressed, so the centred release feeds him.
        Play.AssertWon(12, Play.Do("wait 4", "click Mouth", "down Gun", "wait 0.15", "up Gun", "wait 4"));
    }

    [Fact]
    public void Mission12_ReleasingAtTheCentreWithHisMouthShutHitsHisFace()
    {
        Play.Fresh();
        GameManager.Instance.StartMission(MissionName.m11);
        // Without the mouth click, the same centred release fails and leaves the man's cream-faced
        // sprite.
        string printed = Play.Do("wait 4", "down Gun", "wait 0.15", "up Gun", "wait 2.5");
        Assert.Contains("[sound] effect_failed", printed);
        Assert.True(Result.m_ResultGos[1].activeSelf);
        Assert.Equal("Man_FaceCream", ((Mission12)MissionManager.Instance.m_MissionNow).Man.sprite.name);
    }

    [Fact]
    public void Mission12_HoldingTheGunWhileASecondFingerTapsHisMouthStillExplodesIt()
    {
        Play.Fresh();
        GameManager.Instance.StartMission(MissionName.m11);
        Play.Do("wait 4", "down Gun", "wait 0.15");
        // The second finger's press and release on his mouth.
        var mouth = ((Mission12)MissionManager.Instance.m_MissionNow).Mouth.GetComponent<MPointClick>();
        // The handlers are called directly with null event data while the gun is still held, as a
        // second finger would press.
        mouth.OnPointerDown(null);
        mouth.OnPointerUp(null);
        // The mouth tap does not end the hold. After 5.5 s more the gun still explodes.
        Assert.Contains("[sound] effect_Explosion", Play.Do("wait 5.5", "up Gun"));
    }
}
