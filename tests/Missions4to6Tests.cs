/* Tests of missions 4-6 (the paper), played through the player's prefabs from the start screen: the
   paper pulled down swipe after swipe, the mosquito shaken off (5) or swatted in flight (6). */
using System.Linq;
using Xunit;

public class Missions4to6Tests
{
    // n pulls of the paper, taken where it comes off the roll.
    static string[] Pulls(int n) => Enumerable.Repeat("drag Paper 0 -800", n).ToArray();

    // Starts the mission (the picker's path is Mission4's) with the phone at rest, after its intro card.
    static void Start(MissionName name)
    {
        Play.Fresh();
        GameManager.Instance.StartMission(name);
        Play.Do("tilt 0 0", "wait 4.2");
    }

    [Fact]
    public void Mission4_PullingThePaperOutWins()
    {
        Play.Fresh();
        Play.Do("call Window_Start Btn_GameUnLockMiss 3", "call Window_Start Btn_SelectMission",
            "call Window_Start Btn_DifficultySelect 3", "call Window_Difficulty Btn_StartSimple", "wait 4.2");
        Play.AssertWon(4, Play.Do(Pulls(6).Append("wait 2.5").ToArray()));
        Play.Do("call Window_Result Btn_Next");
        Assert.True(Play.Window<Window_Difficulty>(WindowName.Window_Difficulty).m_Button[1].raycastTarget);
    }

    [Fact]
    public void Mission4_StoppingTooLongFails()
    {
        Start(MissionName.m3);
        Play.AssertFailed(Play.Do(Pulls(2).Append("wait 6").ToArray()));
        Assert.False(GameDataManager.GetSetttingData("MissionFinish3"));
    }

    [Fact]
    public void Mission5_ShakingTheMosquitoOffThenPullingWins()
    {
        Start(MissionName.m4);
        Play.Do(Pulls(1).Concat(new[] { "wait 1.2", "tilt 0 1", "tilt 0 0" }).ToArray());
        Play.AssertWon(5, Play.Do(Pulls(5).Append("wait 2.5").ToArray()));
    }

    [Fact]
    public void Mission5_SwattingTheMosquitoOnThePaperFails()
    {
        Start(MissionName.m4);
        Play.AssertFailed(Play.Do(Pulls(1).Concat(new[] { "wait 2", "click insectShadow", "wait 2" }).ToArray()));
        Assert.True(GameDataManager.GetCollectData("Collect13"));
    }

    [Fact]
    public void Mission6_SwattingTheMosquitoInFlightThenPullingWins()
    {
        Start(MissionName.m5);
        GameDataManager.InsectDead = 4;   // swatted four times in earlier plays
        Play.Do(Pulls(1).Concat(new[] { "wait 1.2", "tilt 0 1", "tilt 0 0", "click BtnInsect", "wait 3" }).ToArray());
        Play.AssertWon(6, Play.Do(Pulls(5).Append("wait 3").ToArray()));
        Assert.True(GameDataManager.GetCollectData("Collect15"));
    }

    [Fact]
    public void Mission6_RunningOutOfPaperWithTheMosquitoFails_AndGoesHomeCleanly()
    {
        Start(MissionName.m5);
        string printed = Play.Do(Pulls(6).Append("wait 3").ToArray());
        Assert.Contains("[sound] effect_ManBellow", printed);
        Play.AssertFailed(printed);
        Assert.True(GameDataManager.GetCollectData("Collect14"));
        Assert.DoesNotContain("[exception]", Play.Do("call Window_Result Btn_Other"));
    }
}
