/* Tests of the boot and the player's start: the scene boots the game to the start screen, and typed
   lines reach it as a player's touches. */
using UnityEngine;
using Xunit;

public class StartTests
{
    [Fact]
    public void Boot_OpensTheStartScreenWithMusicAndTheChosenLanguage()
    {
        Play.Fresh();
        string shown = Play.Do("look");
        Assert.Contains("Window_Start [Window_Start]", shown);
        Assert.Contains("Title <Title_en>", shown);
        AudioSource bgm = GameScene.GameManagerObject.GetComponent<AudioSource>();
        Assert.True(bgm.isPlaying);
        Assert.Equal("Bgm_Normal", bgm.clip.name);
    }

    [Fact]
    public void Player_OpensTheSelectPanelAndAnswersWrongLines()
    {
        Play.Fresh();
        string printed = Play.Do("call Window_Start Btn_SelectMission", "look Window_Start/MissionSelectPanel",
            "call Window_Start Btn_Foo", "click Nope", "foo");
        Assert.Contains("[sound] effect_button", printed);
        Assert.Contains("MissionScratch <Scratch> [UIDETB]", printed);
        Assert.Contains("no public method 'Btn_Foo' on the active Window_Start", printed);
        Assert.Contains("no active object 'Nope'", printed);
        Assert.Contains("unknown command 'foo'", printed);
        Assert.False(Commands.Execute("quit"));
    }
}
