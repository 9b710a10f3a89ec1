/* Tests of missions 22-24 (mom's directions) through the player's prefabs: the player watches mom's poses,
   then presses the same directions (Mission24: on arrows the mission shuffles and turns); a wrong one fails. */
using System.Collections.Generic;
using System.Linq;
using UnityEngine.UI;
using Xunit;

public class Missions22to24Tests
{
    static readonly string[] s_Dirs = { "Up", "Down", "Left", "Right" };

    static T F<T>(object o, string name) => (T)o.GetType().GetField(name).GetValue(o);

    // Starts mission idx once the intro card has passed.
    static MissionBase Start(MissionName idx)
    {
        Play.Fresh();
        GameManager.Instance.StartMission(idx);
        Play.Do("wait 4");
        return MissionManager.Instance.m_MissionNow;
    }

    // The n directions mom shows (0 up, 1 down, 2 left, 3 right), watched until she stands again.
    static List<int> Watch(MissionBase m, int n)
    {
        var seq = new List<int>();
        string last = null;
        for (int i = 0; i < 100 && seq.Count < n; i++)
        {
            Play.Do("wait 0.1");
            string now = F<Image>(m, "Mom").sprite.name;
            if (now != last && now != "Mom_Stand") seq.Add(System.Array.IndexOf(s_Dirs, now.Substring(4)));
            last = now;
        }
        Play.Do("wait 0.8");
        return seq;
    }

    // Presses the directions: on Btn_Up..Btn_Right, or on Mission24's arrow turned that way.
    static void Press(MissionBase m, IEnumerable<int> seq)
    {
        int[] turn = { 0, 180, 90, 270 };
        foreach (int d in seq)
            Play.Do("click " + (m is Mission24 ? "BtnDirect" + System.Array.FindIndex(((Mission24)m).m_BtnDirect,
                b => (int)b.rectTransform.localEulerAngles.z == turn[d]) : "Btn_" + s_Dirs[d]));
    }

    static string Rounds(MissionBase m, int rounds)
    {
        for (int r = 0; r < rounds; r++) Press(m, Watch(m, 6));
        return Play.Do("wait 6", "look Window_Result");
    }

    [Fact]
    public void Mission22_RepeatingMomWinsAndLeftRightOnlyGrantsAchievement21()
    {
        var m = Start(MissionName.m21);
        var seq = Watch(m, 4);
        Press(m, seq);
        Assert.Contains("Success", Play.Do("wait 4", "look Window_Result"));
        Play.AssertWon(22);
        Assert.Equal(seq.All(d => d >= 2), GameDataManager.GetCollectData("Collect21"));
    }

    [Fact]
    public void Mission23_RepeatingMomTwiceWins()
    {
        Assert.Contains("Success", Rounds(Start(MissionName.m22), 2));
        Play.AssertWon(23);
    }

    [Fact]
    public void Mission24_RepeatingMomOnShuffledArrowsWins()
    {
        Assert.Contains("Success", Rounds(Start(MissionName.m23), 2));
        Play.AssertWon(24);
    }

    [Fact]
    public void Mission24_DoingTheOppositeFailsButGrantsAchievement20()
    {
        var m = Start(MissionName.m23);
        int[] opposite = { 1, 0, 3, 2 };
        Press(m, Watch(m, 6).Select(d => opposite[d]));
        Assert.Contains("FailAnim2", Play.Do("wait 5", "look Window_Result"));
        Assert.True(GameDataManager.GetCollectData("Collect20"));
        Assert.False(GameDataManager.GetSetttingData("MissionFinish23"));
    }
}
