/* Tests of missions 16-18 (mom's shopping) through the player's prefabs: on each shelf the player waits
   for the man to stand at the item mom needs and touches the shop; a wrong item or the clock fails it. */
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class Missions16to18Tests
{
    static readonly float[] s_ShelfX = { -130, 75, 260 };

    // A public field of the mission (the three classes name theirs alike).
    static T F<T>(object o, string name) => (T)o.GetType().GetField(name).GetValue(o);

    // Starts mission idx and, once it runs, takes from each shelf the item that is needed (or not).
    static string Shop(MissionName idx, int shelves, bool wrong = false)
    {
        Play.Fresh();
        GameManager.Instance.StartMission(idx);
        Play.Do("wait 5.1");   // the intro card, then the man sets off
        var m = MissionManager.Instance.m_MissionNow;
        var man = F<RectTransform>(m, "Man");
        var items = F<Image[]>(m, shelves == 1 ? "Items" : "ItemGroup");
        var needs = F<Image[]>(m, "MomNeed");
        for (int s = 0; s < shelves; s++)
        {
            int k = 0;
            while (System.Array.Exists(needs, n => n.sprite == items[s * 8 + k].sprite) == wrong) k++;
            var at = new Vector2(shelves == 1 ? man.anchoredPosition.x : s_ShelfX[s], items[s * 8 + k].rectTransform.anchoredPosition.y);
            for (int i = 0; i < 200 && man.anchoredPosition != at; i++) Play.Do("wait 0.03");
            Play.Do("click Shop");
            if (wrong) break;
        }
        return Play.Do("wait 3", "look Window_Result");
    }

    [Fact]
    public void Mission16_TakingWhatMomNeedsWins()
    {
        Assert.Contains("Success", Shop(MissionName.m15, 1));
        Play.AssertWon(16);
    }

    [Fact]
    public void Mission16_AWrongItemAngersMomAndFails()
    {
        string result = Shop(MissionName.m15, 1, true);
        Assert.Contains("FailAnim2", result);
        Assert.Equal("No", F<Image[]>(MissionManager.Instance.m_MissionNow, "MomNeed")[0].sprite.name);
        Assert.False(GameDataManager.GetSetttingData("MissionFinish15"));
    }

    [Fact]
    public void Mission17_ThreeShelvesWinAndQuickGrantsAchievement16()
    {
        Assert.Contains("Success", Shop(MissionName.m16, 3));
        Play.AssertWon(17);
        int left = int.Parse(F<Text>(MissionManager.Instance.m_MissionNow, "FailTime").text);
        Assert.Equal(left >= 10, GameDataManager.GetCollectData("Collect16"));
    }

    [Fact]
    public void Mission17_TimeRunningOutFails()
    {
        Play.Fresh();
        GameManager.Instance.StartMission(MissionName.m16);
        string printed = Play.Do("wait 27", "look Window_Result");
        Assert.Contains("effect_MomAngry", printed);
        Assert.Contains("FailAnim2", printed);
        Assert.False(GameDataManager.GetSetttingData("MissionFinish16"));
    }

    [Fact]
    public void Mission18_ThreeShelvesWinAndQuickGrantsAchievement17()
    {
        Assert.Contains("Success", Shop(MissionName.m17, 3));
        Play.AssertWon(18);
        int left = int.Parse(F<Text>(MissionManager.Instance.m_MissionNow, "FailTime").text);
        Assert.Equal(left >= 8, GameDataManager.GetCollectData("Collect17"));
    }
}
