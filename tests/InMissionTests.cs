/* Tests of the jobs around a running mission (Mission4, the paper): its start, the bag's settings
   panel, the result, the tips window, pause and the back key, and the dialogs. */
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class InMissionTests
{
    /// <summary>
    /// Looked up through Play.Window on every access rather than cached, so after a restart or a
    /// return home it gives whatever bag window is current.
    /// </summary>
    static Window_Bag Bag => Play.Window<Window_Bag>(WindowName.Window_Bag);
    /// <summary>
    /// Calls OpenWindow on every access, so each use opens the dialog before the test sets its
    /// content.
    /// </summary>
    static Window_CW CW => WindowManager.Instance.OpenWindow<Window_CW>(WindowName.Window_CW);

    // Fresh data, a mission started and its intro card over.
    static MissionBase Start(MissionName name = MissionName.m3)
    {
        Play.Fresh();
        GameManager.Instance.StartMission(name);
        Play.Do("wait 4");
        // Read after the wait, so it is the instance that is running once the card has gone.
        return MissionManager.Instance.m_MissionNow;
    }

    [Fact]
    public void MissionStart_ShowsTheChapterCardThenStartsPlay()
    {
        Play.Fresh();
        // The real route from the start screen: unlock slot 3, choose it, start the easy level,
        // then print the tree while the intro card still shows.
        string card = Play.Do("call Window_Start Btn_GameUnLockMiss 3", "call Window_Start Btn_DifficultySelect 3",
            "call Window_Difficulty Btn_StartSimple", "look");
        Assert.Contains("MissionMask", card);
        Assert.Contains("UpText \"Toilet Paper Trouble\"", card);
        Assert.Contains("DownText \"Ready?\"", card);
        Assert.Contains("Window_Bag [Window_Bag]", card);
        // The settings button is not in the tree while the card covers the mission.
        Assert.DoesNotContain("Btn_Setting", card);
        // 4 s is enough for the card to go and the bag's buttons to appear.
        string play = Play.Do("wait 4", "look");
        Assert.DoesNotContain("TipCard", play);
        Assert.Contains("Btn_Setting [button]", play);
        // Once play starts, the loading background no longer takes raycasts, so touches reach the
        // mission.
        Assert.False(UIRoot.Instance.m_LoadingBg.raycastTarget);
    }

    [Fact]
    public void StartChat_ShowsEachLineInTurnThenCallsBack()
    {
        MissionBase m = Start();
        // Two text boxes placed left and right under the mission, one for each speaker.
        Text a = Prefabs.Txt("ChatA", m.transform, -150, 300, 250, 80), b = Prefabs.Txt("ChatB", m.transform, 150, 300, 250, 80);
        bool done = false;
        // The third array picks the text box for each line by index. The keys resolve to the
        // card's strings: "3000" to "Ready?" and "3002" to "Toilet Paper Trouble".
        m.StartChat(new[] { a.rectTransform, b.rectTransform }, new[] { a, b }, new[] { 0, 1 }, new[] { "3000", "3002" }, () => done = true);
        Play.Do("wait 1.2");
        // After 1.2 s only the first line has been written.
        Assert.Equal("Ready?", a.text);
        Play.Do("wait 3");
        Assert.Equal("Toilet Paper Trouble", b.text);
        // By 4.2 s the first box has been shrunk to zero scale, the second holds its line, and the
        // callback has run.
        Assert.Equal(Vector3.zero, a.rectTransform.localScale);
        Assert.True(done);
    }

    [Fact]
    public void SettingsPanel_PausesTimeUntilClosed()
    {
        Start();
        Play.Do("call Window_Bag Btn_Setting");
        // Opening the panel freezes game time.
        Assert.Equal(0f, Time.timeScale);
        Assert.True(Bag.SettingBG.activeSelf);
        Play.Do("call Window_Bag Btn_CloseSetting");
        Assert.Equal(1f, Time.timeScale);
    }

    [Fact]
    public void SettingsPanel_RestartsTheMissionAndGoesHome()
    {
        MissionBase first = Start();
        // The restart builds a new mission instance and shows the intro card again.
        string s = Play.Do("call Window_Bag Btn_Setting", "call Window_Bag Btn_Restart", "look MissionRoot");
        Assert.Contains("TipCard", s);
        Assert.NotSame(first, MissionManager.Instance.m_MissionNow);
        // Time runs again even though the panel had frozen it.
        Assert.Equal(1f, Time.timeScale);
        // The card is waited out before the panel is opened again, because Btn_Setting is absent
        // while it shows.
        s = Play.Do("wait 4", "call Window_Bag Btn_Setting", "call Window_Bag Btn_Home", "look");
        Assert.Contains("Window_Start [Window_Start]", s);
        // Going home removes the mission from the tree and restores time.
        Assert.DoesNotContain("Mission4", s);
        Assert.Equal(1f, Time.timeScale);
    }

    [Fact]
    public void SettingsPanel_SwitchesSoundAndLanguageAndOpensLinks()
    {
        Start();
        string s = Play.Do("call Window_Bag Btn_Setting", "call Window_Bag Btn_Sound", "call Window_Bag Btn_Language",
            "look Window_Bag/SettingBG", "call Window_Bag Btn_Like", "call Window_Bag Btn_MoreGame");
        // Read straight after the first presses, before the next presses switch the settings
        // again.
        bool soundOff = !GameDataManager.IsOpenSound;
        int language = GameDataManager.Language;
        Play.Do("call Window_Bag Btn_Sound", "call Window_Bag Btn_Language", "call Window_Bag Btn_Language");
        Assert.True(soundOff);
        Assert.Contains("Btn_Sound <Sound_off>", s);
        // From fresh data, one press of Btn_Language leaves language 6. The "look" taken after
        // that press shows the panel's restart text in that language.
        Assert.Equal(6, language);
        Assert.Contains("Text \"やり直す\"", s);
        // Each link button prints a "[url]" line with its AppConst address.
        Assert.Contains("[url] " + AppConst.LikeUrl, s);
        Assert.Contains("[url] " + AppConst.MoreGameUrl, s);
    }

    [Fact]
    public void Shop_OffersAllTipsThenSaysTheyAreBought()
    {
        Start();
        // The purchase is declined while BillingService.Paid is false, so the first Yes saves
        // nothing.
        string s = Play.Do("call Window_Bag Btn_Setting", "call Window_Bag Btn_Shop", "look Window_CW", "call Window_CW Btn_CWYes");
        Assert.Contains("CWContent \"Unlock all hints for ¥12.00?\"", s);
        Assert.False(GameDataManager.GetSetttingData("BuyAllTips"));
        // Paid is static, so it is reset in finally to keep later tests from seeing a successful
        // purchase.
        BillingService.Paid = true;
        // After a paid Yes, a second Btn_Shop shows the already-bought dialog (CWOkGo) instead of
        // the offer.
        try { s = Play.Do("call Window_Bag Btn_Shop", "call Window_CW Btn_CWYes", "call Window_Bag Btn_Shop", "look Window_CW"); }
        finally { BillingService.Paid = false; }
        Assert.True(GameDataManager.GetSetttingData("BuyAllTips"));
        Assert.Contains("CWOkGo", s);
    }

    [Fact]
    public void SkipMission_WatchesAnAdThenWinsWithoutAMedal_AndEndsTheMission()
    {
        // m0 uses save keys 0 and 1: MissionFinish0 and MissionUnLock1.
        Start(MissionName.m0);
        string s = Play.Do("call Window_Bag Btn_Setting", "call Window_Bag Btn_SkipMission", "look Window_CW", "call Window_CW Btn_CWYes", "look Window_Result");
        Assert.Contains("Watch a video to skip this level right away?", s);
        Assert.Contains("Btn_Next [button]", s);
        // A skip unlocks the next mission but neither grants a medal nor marks this one finished.
        Assert.Equal(0, GameDataManager.Medal);
        Assert.False(GameDataManager.GetSetttingData("MissionFinish0"));
        Assert.True(GameDataManager.GetSetttingData("MissionUnLock1"));
        // Mission1's play, its time-out and the back key no longer act under the result.
        string under = Play.Do("wait 16", "key Escape");
        Assert.DoesNotContain("effect_failed", under);
        Assert.DoesNotContain("effect_SleepYawn", under);
        // Index 0 of m_ResultGos is the win panel; the fail tests check index 1.
        Assert.True(Play.Window<Window_Result>(WindowName.Window_Result).m_ResultGos[0].activeSelf);
        Assert.Equal(1f, Time.timeScale);
    }

    [Fact]
    public void Result_AWinSavesTheMissionAndGrantsTheTwelveMedalAchievement()
    {
        Start();
        // 11 medals, so this win makes 12. That grants Collect22 and not Collect23, which takes 24
        // medals.
        GameDataManager.Medal = 11;
        // 1.5 s lets the result window appear after Succ.
        Assert.Contains("Success", Play.Do("call Mission4 Succ", "wait 1.5", "look Window_Result"));
        Assert.True(GameDataManager.GetSetttingData("MissionFinish3") && GameDataManager.GetSetttingData("MissionUnLock4"));
        Assert.Equal(12, GameDataManager.Medal);
        Assert.True(GameDataManager.GetCollectData("Collect22"));
        Assert.False(GameDataManager.GetCollectData("Collect23"));
    }

    [Fact]
    public void Result_TheTwentyFourthMedalShowsThePassAllScreen()
    {
        Start();
        GameDataManager.Medal = 23;
        string s = Play.Do("call Mission4 Succ", "wait 1.5", "look Window_Result");
        // 23 plus this win is 24 medals, which grants Collect23, shows the pass-all image and
        // saves PassAllLevel.
        Assert.True(GameDataManager.GetCollectData("Collect23"));
        Assert.Contains("MoreGameImage <PassAll_global>", s);
        Assert.True(GameDataManager.GetSetttingData("PassAllLevel"));
    }

    [Fact]
    public void Result_FailShowsItsAnimationAndSound_WithoutNextAfterAnEarlierWin()
    {
        Start();
        // The mission is first won, restarted and the card waited out, so the fail below comes
        // after an earlier win.
        Play.Do("call Mission4 Succ", "wait 1.5", "call Window_Result Btn_Restart", "wait 4");
        string s = Play.Do("call Mission4 DoFail Pause", "wait 2.5", "look Window_Result");
        Assert.Contains("[sound] effect_failed", s);
        // Even after an earlier win, the fail result offers no Btn_Next.
        Assert.DoesNotContain("Btn_Next", s);
        Assert.Contains("FailAnim0", s);
        Assert.Contains("BlackLine", s);
        // WhichFail switches to a different fail animation and its looping sound, hiding the one
        // shown first.
        s = Play.Do("call Window_Result WhichFail 2", "look Window_Result");
        Assert.Contains("[sound] effect_MomPat (loop)", s);
        Assert.Contains("FailAnim2", s);
        Assert.DoesNotContain("FailAnim0", s);
    }

    [Fact]
    public void Result_ButtonsOpenCollectTipNextRestartAndHome()
    {
        Start();
        // A collectible added before the win makes the result's collect button show its image.
        string s = Play.Do("call Mission4 AddCollect 13", "call Mission4 Succ", "wait 1.5", "call Window_Result Btn_Collect", "look Layer_Mid");
        Assert.Contains("Btn_Collect <Collect13>", s);
        Assert.Contains("Window_Collect [Window_Collect]", s);
        s = Play.Do("call Window_Collect Btn_CloseCollect", "call Window_Result Btn_Tip", "look Layer_Mid");
        Assert.Contains("Window_AlreadyBuyTip [Window_AlreadyBuyTip]", s);
        // Next leads to the difficulty window of the following mission, where the middle level can
        // be started.
        s = Play.Do("call Window_AlreadyBuyTip OnClickNoButton", "call Window_Result Btn_Next", "look Window_Difficulty");
        Assert.Contains("Btn_StartMiddle [button]", s);
        // Restart from the result closes it and shows the intro card again.
        s = Play.Do("call Window_Difficulty Btn_CloseWindow", "call Window_Result Btn_Restart", "look");
        Assert.Contains("TipCard", s);
        Assert.DoesNotContain("Window_Result", s);
        // The card is waited out and the mission won again, so that Btn_Other has a result to act
        // from; it goes home.
        s = Play.Do("wait 4", "call Mission4 Succ", "wait 1.5", "call Window_Result Btn_Other", "look");
        Assert.Contains("Window_Start [Window_Start]", s);
    }

    [Fact]
    public void TipsWindow_UnlocksTipsByAdAndMovesBetweenThem()
    {
        Start(MissionName.m0);
        // The Yes button watches an ad to unlock a tip, printing the logged line checked below.
        // Next then moves to the second tip of mission m0 (Tip_1_2).
        string s = Play.Do("call Window_Bag Btn_Tip", "look Window_AlreadyBuyTip", "call Window_AlreadyBuyTip OnClickYesButton",
            "call Window_AlreadyBuyTip OnBtnNextTouch", "look Window_AlreadyBuyTip");
        Assert.Contains("FirstBuyText \"Watch a short video to unlock a hint for this level?\"", s);
        Assert.Contains("看广告成功", s);
        Assert.Contains("TipImage <Tip_1_2>", s);
        // Game time stays frozen while the tips window is open.
        Assert.Equal(0f, Time.timeScale);
        // No tip left: back to the first, on to the last, and no further.
        s = Play.Do("call Window_AlreadyBuyTip OnBtnPreTouch", "look Window_AlreadyBuyTip", "call Window_AlreadyBuyTip OnBtnNextTouch", "look Window_AlreadyBuyTip");
        Assert.Contains("TipImage <Tip_1_1>", s);
        // IndexOf finds the second look, which shows the last tip. From there on no next button is
        // listed, so the window stops at the last tip.
        Assert.DoesNotContain("OnBtnNextTouch [button]", s.Substring(s.IndexOf("<Tip_1_2>")));
        // The tips window has its own skip button. Cancelling that dialog and closing the window
        // restores time.
        s = Play.Do("call Window_AlreadyBuyTip Btn_SkipMission", "look Window_CW", "call Window_CW Btn_CWCancel", "call Window_AlreadyBuyTip Btn_CloseWindow");
        Assert.Contains("Watch a video to skip this level right away?", s);
        Assert.Equal(1f, Time.timeScale);
    }

    [Fact]
    public void TipsWindow_StoreVideoGivesAGold_AndTheBagKeepsItsButtons()
    {
        Start();
        // A store ad gives 1 gold from fresh data. After the store closes, the bag still shows its
        // settings and hint buttons.
        string s = Play.Do("call Window_Bag Btn_Tip", "call Window_AlreadyBuyTip Btn_GoStore", "call Window_Store Btn_WatchAd",
            "call Window_Store Btn_CloseWindow", "look Window_Bag");
        Assert.Contains("Gold \"1\"", s);
        Assert.Contains("Btn_Setting [button]", s);
        Assert.Contains("TipText \"Hint\"", s);
    }

    [Fact]
    public void TipsWindow_GivesTipsFreeOnceAllAreBought()
    {
        // m1's tips are named 2_1 and 2_2, as Tip_2_2 below shows.
        Start(MissionName.m1);
        BillingService.Paid = true;
        try { Play.Do("call Window_Bag Btn_Tip", "call Window_AlreadyBuyTip Btn_Shop", "call Window_CW Btn_CWYes"); }
        finally { BillingService.Paid = false; }
        // With all tips bought, moving to the second tip needs no ad: no ad line is printed and
        // both tips count as unlocked.
        string s = Play.Do("call Window_Bag Btn_Tip", "call Window_AlreadyBuyTip OnBtnNextTouch", "look Window_AlreadyBuyTip");
        Assert.Contains("TipImage <Tip_2_2>", s);
        Assert.DoesNotContain("看广告成功", s);
        Assert.True(TipManager.Instance.IsUnLock("2_1") && TipManager.Instance.IsUnLock("2_2"));
    }

    [Fact]
    public void AppPause_OpensThePauseWindowAndClosingResumes()
    {
        Start();
        // The app pausing opens the pause window. It stays open, with time frozen, after the app
        // resumes.
        string s = Play.Do("pause", "resume", "look Layer_Mid");
        Assert.Contains("Title \"Paused\"", s);
        Assert.Equal(0f, Time.timeScale);
        Play.Do("call Window_Pause Btn_CloseWindow");
        Assert.Equal(1f, Time.timeScale);
    }

    [Fact]
    public void BackKey_AsksToGoHome_NoResumesAndYesGoesHome()
    {
        Start();
        // The back key opens a home dialog and freezes time; Cancel resumes.
        string s = Play.Do("key Escape", "look Window_CW");
        Assert.Contains("CWContent \"Back to Home\"", s);
        Assert.Equal(0f, Time.timeScale);
        Play.Do("call Window_CW Btn_CWCancel");
        Assert.Equal(1f, Time.timeScale);
        s = Play.Do("key Escape", "call Window_CW Btn_CWYes", "look");
        Assert.Contains("Window_Start [Window_Start]", s);
        // Yes goes home and clears the current mission.
        Assert.Null(MissionManager.Instance.m_MissionNow);
    }

    [Fact]
    public void BagSkipButton_HandsItsCallbackToTheSkipDialog()
    {
        Start();
        bool skipped = false;
        // 5 gold against a cost of 5 is enough, so Yes runs the callback.
        GameDataManager.Gold = 5;
        Bag.ShowSkip(5, "SkipTest", () => skipped = true);
        string s = Play.Do("call Window_Bag Btn_Skip", "look Window_CW", "call Window_CW Btn_CWYes");
        Assert.Contains("Spend 5 coins", s);
        Assert.True(skipped);
    }

    [Fact]
    public void BagSkipButton_WithTooLittleGoldSaysSoAndLeadsToTheStore()
    {
        Start();
        bool skipped = false;
        // 4 gold against a cost of 5 is too little. Yes prints the logged line and swaps in a
        // not-enough dialog instead of calling back.
        GameDataManager.Gold = 4;
        Bag.ShowSkip(5, "SkipTest", () => skipped = true);
        string s = Play.Do("call Window_Bag Btn_Skip", "call Window_CW Btn_CWYes", "look Layer_Top");
        Assert.Contains("金币不足", s);
        Assert.Contains("CWContent \"Not enough coins\"", s);
        // Yes on that dialog opens the store, and the skip callback still has not run.
        Play.Do("call Window_CW Btn_CWYes");
        Assert.True(Play.Window<Window_Store>(WindowName.Window_Store).gameObject.activeSelf);
        Assert.False(skipped);
    }

    [Fact]
    public void AdDialogs_GiveGoldSkipOrSayWhyNot()
    {
        Start();
        bool skipped = false;
        CW.ShowADConfirm();
        // From fresh data, the ad dialog's Yes raises gold from 0 to 1.
        Play.Do("call Window_CW Btn_CWYes");
        Assert.Equal(1, GameDataManager.Gold);
        // The skip-by-video dialog runs the given callback on Yes.
        CW.WatchADSkip(() => skipped = true);
        Play.Do("call Window_CW Btn_CWYes");
        Assert.True(skipped);
        // These two dialogs only show a message; the test reads their text without pressing
        // anything.
        CW.ShowADMaxConfirm();
        Assert.Contains("No more videos", Play.Do("look Window_CW"));
        CW.ShowAdNotReady();
        string s = Play.Do("look Window_CW");
        Assert.Contains("The video isn't ready yet", s);
        Assert.Contains("CWOKText \"OK\"", s);
    }
}
