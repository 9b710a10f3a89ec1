/* Tests of missions 13-15 (the zombies), played through the player's prefabs from the start screen:
   the man keeps to the middle between the walking zombies until he is out, or is caught by one (the
   test delivering the overlap, as physics would, once they come within their width). */
using System;
using UnityEngine;
using Xunit;

public class Missions13to15Tests
{
    static Window_Result Result => Play.Window<Window_Result>(WindowName.Window_Result);

    static RectTransform Part(string name) => (RectTransform)MissionManager.Instance.m_MissionNow.transform.Find(name);

    static float X(string name) => Part(name).anchoredPosition.x;

    // The player's lines that walk the man one step left (0) or right (1), turning him first if needed.
    static string[] Step(int mission, int dir)
    {
        string key = mission == 15 ? $"click Key{dir}" : $"call Mission{mission} Btn_KeyDown {dir}";
        bool facesLeft = Part("Man").localScale.x > 0;
        return facesLeft == (dir == 0) ? new[] { key } : new[] { key, key };
    }

    // Runs the mission for up to 40 s: the man walks towards `goal` (the zombies' middle when null)
    // while standing; the zombie that comes within reach catches him. Returns the zombie's index or -1.
    static int Walk(int mission, Func<float> goal = null)
    {
        for (float t = 0; t < 40 && Mathf.Abs(X("Man")) < 355; t += 0.2f)
        {
            for (int i = 0; i < 2; i++)
                if (Mathf.Abs(X("Zombie" + i) - X("Man")) < Missions.ZombieWidth)
                {
                    Play.Do($"trigger Zombie{i} Man", "wait 1.2");
                    return i;
                }
            float d = (goal ?? (() => (X("Zombie0") + X("Zombie1")) / 2))() - X("Man");
            bool standing = Mathf.Abs(X("Man") % 60) < 0.01f;
            Play.Do(standing && Mathf.Abs(d) > 30 ? Step(mission, d > 0 ? 1 : 0) : new[] { "wait 0.2" });
        }
        Play.Do("wait 1.6");
        return -1;
    }

    [Fact]
    public void Mission13_TwentyTurnsThenWalkingAwayWinsAchievement8()
    {
        Play.Fresh();
        Play.Do("call Window_Start Btn_GameUnLockMiss 12", "call Window_Start Btn_SelectMission",
            "call Window_Start Btn_DifficultySelect 12", "call Window_Difficulty Btn_StartSimple", "wait 4");
        for (int i = 0; i < 10; i++)
            Play.Do("call Mission13 Btn_KeyDown 1", "call Mission13 Btn_KeyDown 0");
        Assert.Equal(-1, Walk(13));
        Play.AssertWon(13);
        Assert.True(GameDataManager.GetCollectData("Collect8"));
        Assert.True(Result.m_CollectImage.gameObject.activeSelf);
    }

    [Fact]
    public void Mission13_CaughtStandingFailsAndBothSidesGiveAchievement10()
    {
        Play.Fresh();
        GameManager.Instance.StartMission(MissionName.m12);
        Play.Do("wait 4.2");
        // Facing left, he is caught from the front when the zombies walk right (mirrored), else from behind.
        bool front = Part("Zombie0").localScale.x < 0;
        GameDataManager.SaveCollect(front ? "ZombieBehind" : "ZombieFront", "1");
        Assert.Equal(front ? 0 : 1, Walk(13, () => 0));
        Assert.True(Part("Man/" + (front ? "FailFront" : "FailBehind")).gameObject.activeSelf);
        Assert.True(GameDataManager.GetCollectData(front ? "ZombieFront" : "ZombieBehind"));
        Assert.True(GameDataManager.GetCollectData("Collect10"));
        Assert.True(Result.m_ResultGos[1].activeSelf);
        Assert.False(GameDataManager.GetSetttingData("MissionFinish12"));
    }

    [Fact]
    public void Mission14_FollowingTheTurningZombiesWins()
    {
        Play.Fresh();
        GameManager.Instance.StartMission(MissionName.m13);
        Play.Do("wait 4.2");
        Assert.Equal(-1, Walk(14));
        Play.AssertWon(14);
    }

    [Fact]
    public void Mission15_FollowingOnTheTouchKeysWins()
    {
        Play.Fresh();
        GameManager.Instance.StartMission(MissionName.m14);
        Play.Do("wait 4.2");
        Assert.Equal(-1, Walk(15));
        Play.AssertWon(15);
    }

    // Plays Mission15 copying each zombie move (its way and, with two fingers, its kind) once it is
    // made, all but the first when `skipFirst`; whether achievement 9 (copycat) was won.
    static bool Copy(bool skipFirst)
    {
        Play.Fresh();
        GameManager.Instance.StartMission(MissionName.m14);
        var m = MissionManager.Instance.m_MissionNow;
        System.Reflection.FieldInfo Field(string name) => typeof(Mission15).GetField(name, System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance);
        Field("rm").SetValue(m, new System.Random(1)); // the zombies' draws fixed, so that a run repeats
        int[] dirs = (int[])Field("ZombieArray").GetValue(m), kinds = (int[])Field("ZombieArray2").GetValue(m);
        int made = 0;
        Play.Do("wait 4");
        for (float t = 0; t < 60 && Mathf.Abs(X("Man")) < 355; t += 0.2f)
        {
            if (!Play.Do("wait 0.2").Contains("僵尸行动") || made++ == 0 && skipFirst)
                continue;
            int dir = dirs[made - 1];
            if (kinds[made - 1] == 0)
                Play.Do(Step(15, dir));
            else
            {
                // Two fingers walk him backwards: he first faces away from the way to go.
                if (Part("Man").localScale.x > 0 != (dir == 1))
                    Play.Do($"click Key{1 - dir}", "wait 0.2");
                Play.Do("touches 2", "click Key0", "wait 0.2", "touches 0");
            }
        }
        Play.Do("wait 1.6");
        Play.AssertWon(15);
        return GameDataManager.GetCollectData("Collect9");
    }

    [Fact]
    public void Mission15_CopyingEveryZombieMoveWinsAchievement9()
    {
        Assert.False(Copy(true));
        Assert.True(Copy(false));
    }

    [Fact]
    public void Mission15_WalkingIntoAZombieFailsWithTheFailAnimation()
    {
        Play.Fresh();
        GameManager.Instance.StartMission(MissionName.m14);
        Play.Do("wait 4.2");
        Assert.Equal(0, Walk(15, () => -400));
        Assert.True(Part("Man/FailFront").gameObject.activeSelf);
        Assert.True(GameDataManager.GetCollectData("ZombieFront"));
        Assert.True(Result.m_ResultGos[1].activeSelf);
        Assert.True(Result.m_FailAnim[0].gameObject.activeSelf);
        Play.Do("wait 1");
        Assert.Equal(1f, Result.BlackLine.color.a);
    }
}
