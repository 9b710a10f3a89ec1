/* Tests of missions 7-9 (find the dog), played through the player's prefabs from the start screen:
   the spotlight tilted onto a dog and held there until the mission decides. */
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class Missions7to9Tests
{
    static Window_Result Result => Play.Window<Window_Result>(WindowName.Window_Result);

    static Image Part(string name) => MissionManager.Instance.m_MissionNow.transform.Find(name).GetComponent<Image>();

    // A dog sprite's type is the digit in its name (Dog6a, Dog6 and DogShadow6 are all type 6).
    static int Type(Image dog) => dog.sprite.name.First(char.IsDigit) - '0';

    // The slot of the dog shown at the bottom (found) or of the first other dog.
    static int Slot(bool found) => Enumerable.Range(0, 7).First(i => (Type(Part("DogImage" + i)) == Type(Part("FoundImage"))) == found);

    static int Dir(float v) => v > 0 ? 2 : v < 0 ? -2 : 0;

    // Tilts the spotlight from the centre to the slot's dog, holds it there and waits for the result.
    static string Spot(int slot)
    {
        Vector2 p = Missions.DogSlots[slot];
        string printed = Play.Do($"tilt {Dir(p.x)} {Dir(p.y)}", "tilt 0 0");
        Assert.Equal(p, Part("Aperture/CircleImage").rectTransform.anchoredPosition);
        return printed + Play.Do($"trigger DogImage{slot} Aperture/CircleImage", "wait 3");
    }

    [Fact]
    public void Mission7_FindingTheDogShownWinsAndRecordsIt()
    {
        Play.Fresh();
        Play.Do("call Window_Start Btn_GameUnLockMiss 6", "call Window_Start Btn_SelectMission",
            "call Window_Start Btn_DifficultySelect 6", "call Window_Difficulty Btn_StartSimple", "wait 7.5");
        int type = Type(Part("FoundImage"));
        for (int k = 0; k < 7; k++)
            if (k != type) GameDataManager.SaveCollect("Dog" + k, "1");   // the other six found before
        Play.AssertWon(7, Spot(Slot(true)));
        Assert.True(GameDataManager.GetCollectData("Dog" + type));
        Assert.True(GameDataManager.GetCollectData("Collect11"));
        Assert.True(Result.m_CollectImage.gameObject.activeSelf);
    }

    [Fact]
    public void Mission7_HoldingAnotherDogFails()
    {
        Play.Fresh();
        GameManager.Instance.StartMission(MissionName.m6);
        Play.Do("wait 7.5");
        string printed = Spot(Slot(false));
        Assert.Contains("[sound] effect_Dog", printed);
        Play.AssertFailed(printed);
        Assert.False(GameDataManager.GetSetttingData("MissionFinish6"));
    }

    [Fact]
    public void Mission8_FindingTheDogShownWins()
    {
        Play.Fresh();
        GameManager.Instance.StartMission(MissionName.m7);
        Play.Do("wait 4.5");
        Play.AssertWon(8, Spot(Slot(true)));
    }

    [Fact]
    public void Mission8_CountdownRunningOutFails()
    {
        Play.Fresh();
        GameManager.Instance.StartMission(MissionName.m7);
        string printed = Play.Do("wait 21");
        Assert.Equal("0", MissionManager.Instance.m_MissionNow.transform.Find("FailTime").GetComponent<Text>().text);
        Assert.Contains("[sound] effect_failed", printed);
        Assert.True(Result.m_FailAnim[0].gameObject.activeSelf);
    }

    [Fact]
    public void Mission9_FindingTheDogWithinSixSecondsWinsAchievement12()
    {
        Play.Fresh();
        GameManager.Instance.StartMission(MissionName.m8);
        Play.Do("wait 4.5");
        Play.AssertWon(9, Spot(Slot(true)));
        Assert.True(GameDataManager.GetCollectData("Collect12"));
        Assert.True(Result.m_CollectImage.gameObject.activeSelf);
    }
}
