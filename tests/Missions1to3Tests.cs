/* Tests of missions 1-3 (the sleepy doctor), played through the player's prefabs: both eyes tapped open
   (1), the quilt dragged off (2), both eyes pressed at once (3); he falls asleep (1), he sits up and
   pulls the quilt back (3). */
using Xunit;

public class Missions1to3Tests
{
    /// <summary>
    /// Fetched on each use because Play.Fresh destroys every window and clears the manager's
    /// dictionary, so a reference kept from an earlier test would point at a destroyed object.
    /// </summary>
    static Window_Result Result => Play.Window<Window_Result>(WindowName.Window_Result);

    static void Start(MissionName name)
    {
        // Begins from the start screen with no saved progress, then starts the mission directly,
        // without the difficulty window, and lets 4.2 seconds of game time pass before any input.
        Play.Fresh();
        GameManager.Instance.StartMission(name);
        Play.Do("wait 4.2");
    }

    [Fact]
    public void Mission1_BreakingTheNoseBubbleThenOpeningBothEyesWins()
    {
        Play.Fresh();
        // Goes the player's way: unlocks game 0, opens its difficulty window and starts the easy
        // mission, then waits a further 10 seconds before touching anything.
        Play.Do("call Window_Start Btn_GameUnLockMiss 0", "call Window_Start Btn_DifficultySelect 0",
            "call Window_Difficulty Btn_StartSimple", "wait 4.2", "wait 10");
        // The nose bubble is broken before either eye is tapped; AssertWon(1) checks
        // MissionFinish0, the key being one below the mission number.
        Play.AssertWon(1, Play.Do("click Mission1/Btn_NoseBreak", "click Mission1/EyeLeft", "click Mission1/EyeRight", "wait 3"));
        Assert.True(GameDataManager.GetCollectData("Collect1"));
        Assert.True(GameDataManager.GetCollectData("Collect3"));
    }

    [Fact]
    public void Mission1_FallingAsleepFailsAndGrantsAchievement2()
    {
        // MissionName.m0 is mission 1, as the MissionFinish0 check below shows.
        Start(MissionName.m0);
        string printed = Play.Do("click Mission1/EyeLeft", "wait 15");
        Assert.Contains("[sound] effect_Sleep", printed);
        // Index 1 of m_ResultGos is the fail panel, the same one Play.AssertFailed checks.
        Assert.True(Result.m_ResultGos[1].activeSelf);
        Assert.False(GameDataManager.GetSetttingData("MissionFinish0"));
        Assert.True(GameDataManager.GetCollectData("Collect2"));
    }

    [Fact]
    public void Mission2_DraggingTheQuiltOffWins()
    {
        Start(MissionName.m1);
        Play.AssertWon(2, Play.Do("drag Mission2/Quilt 0 -400", "wait 3"));
    }

    [Fact]
    public void Mission3_PressingBothEyesAtOnceWins()
    {
        Start(MissionName.m2);
        // The touch count is held at two while both eyes are clicked, then set back to zero.
        Play.AssertWon(3, Play.Do("touches 2", "click Mission3/EyeLeft", "click Mission3/EyeRight", "touches 0", "wait 3"));
    }

    [Fact]
    public void Mission3_PullingTheQuiltDownFailsAsHeSitsUp()
    {
        Start(MissionName.m2);
        // The cast reaches PutUp and Body, and it throws if the current mission is not a Mission3.
        var mission = (Mission3)MissionManager.Instance.m_MissionNow;
        // After 1.3 seconds the sit-up pose is already shown; the fail sound is expected only
        // within the next second.
        Play.Do("drag Mission3/Quilt 0 -400", "wait 1.3");
        Assert.True(mission.PutUp[0].activeSelf);
        Assert.Equal("Body_Shout", mission.Body.sprite.name);
        Assert.Contains("[sound] effect_failed", Play.Do("wait 1"));
        Assert.True(Result.m_FailAnim[0].gameObject.activeSelf);
        Assert.False(GameDataManager.GetSetttingData("MissionFinish2"));
    }
}
