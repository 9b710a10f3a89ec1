/* Tests of missions 19-21 (sneak past the girl), played through the player's prefabs from the start
   screen: the floor is held (the boy walks) while she looks away and let go while she looks back; in
   Mission21 the boy's feet meeting a running mouse get the trigger that Unity's physics would send. */
using System.Linq;
using UnityEngine;
using Xunit;

public class Missions19to21Tests
{
    static Window_Result Result => Play.Window<Window_Result>(WindowName.Window_Result);

    // Picks mission idx of game 6; once it runs (clock 0), presses the floor at the even times of its
    // clock and lets go at the odd ones, then lets it run 2.5 s more. Returns what was printed.
    static string Sneak(int idx, params float[] times)
    {
        string[] start = { "Btn_StartSimple", "Btn_StartMiddle", "Btn_StartDifficult" };
        string printed = Play.Do("call Window_Start Btn_GameUnLockMiss " + idx, "call Window_Start Btn_SelectMission",
            "call Window_Start Btn_DifficultySelect " + idx, "call Window_Difficulty " + start[idx % 3], "wait 3.8");
        var m = MissionManager.Instance.m_MissionNow as Mission21;
        float now = 0, end = times.Last() + 2.5f;
        for (int k = 0; now < end; )
        {
            bool press = k < times.Length && now > times[k] - 0.05f;
            printed += Play.Do(press ? (k++ % 2 == 0 ? "down" : "up") + " Floor" : "wait 0.1");
            now += press ? 0.2f : 0.1f;
            var mouse = m == null || printed.Contains("overlap") ? null : m.MouseLeft.Concat(m.MouseRight).FirstOrDefault(i => Meet(m.Boy.transform.Find("Feet"), i.transform));
            if (mouse != null) printed += Play.Do("trigger " + mouse.name + " Feet");
        }
        return printed;
    }

    static bool Meet(Transform a, Transform b)
    {
        Rect p = World((RectTransform)a), q = World((RectTransform)b);
        return p.xMin < q.xMax && q.xMin < p.xMax && p.yMin < q.yMax && q.yMin < p.yMax;
    }

    static Rect World(RectTransform r)
    {
        Vector2 a = r.TransformPoint(r.rect.min), b = r.TransformPoint(r.rect.max);
        return new Rect(a.x, a.y, b.x - a.x, b.y - a.y);
    }

    static void AssertWon(int mission, string printed)
    {
        Assert.Contains("[sound] effect_GirlScared", printed);
        Play.AssertWon(mission);
    }

    [Fact]
    public void Mission19_WalkingOnlyWhileSheLooksAwayScaresHer()
    {
        Play.Fresh();
        // The first time, a guide shows for 0.5 s; her clock starts with the first step.
        AssertWon(19, Sneak(18, 0.6f, 4.8f, 6.3f, 7.5f));
    }

    [Fact]
    public void Mission19_WalkingWhileSheLooksIsSeenAndGrants4()
    {
        Play.Fresh();
        string printed = Sneak(18, 0.6f, 6f);
        Assert.Contains("[sound] effect_ManScared", printed);
        Assert.True(Result.m_FailAnim[1].gameObject.activeSelf);
        Assert.True(GameDataManager.GetCollectData("Collect4"));
        Assert.False(GameDataManager.GetSetttingData("MissionFinish18"));
    }

    [Fact]
    public void Mission20_StandingTenSecondsThenSneakingWinsAndGrants5()
    {
        Play.Fresh();
        AssertWon(20, Sneak(19, 11.1f, 15.3f, 16.7f, 17.9f));
        Assert.True(GameDataManager.GetCollectData("Collect5"));
    }

    [Fact]
    public void Mission21_KeepingClearOfTheMiceWinsAndSlowlyGrants7()
    {
        Play.Fresh();
        string printed = Sneak(20, 0f, 2.6f, 4f, 4.3f, 5.6f, 6f, 7f, 9.2f);
        Assert.DoesNotContain("overlap", printed);
        AssertWon(21, printed);
        Assert.True(GameDataManager.GetCollectData("Collect7"));
    }

    [Fact]
    public void Mission21_StandingInARunningMousesRowTripsHimAndTheFifthTimeGrants6()
    {
        Play.Fresh();
        GameDataManager.MouseKnock = 4;
        // By 8 s he has walked 3.8 s, so the next mouse runs (9-10 s) on the last row, where he waits.
        string printed = Sneak(20, 0f, 2.6f, 4f, 4.3f, 5.6f, 6f, 7f, 7.5f, 8.5f, 9f);
        Assert.Contains("overlap begun", printed);
        Assert.Contains("[sound] effect_ManFall", printed);
        Assert.True(Result.m_FailAnim[3].gameObject.activeSelf);
        Assert.Equal(5, GameDataManager.MouseKnock);
        Assert.True(GameDataManager.GetCollectData("Collect6"));
    }
}
