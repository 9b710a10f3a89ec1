/* Tests of the start screen's jobs (select and scratch, medals, difficulty, settings, achievements,
   store, buy all tips and restore, links, test buttons), each run as the player joins it. */
using System.Text.RegularExpressions;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class StartScreenTests
{
    /// <summary>
    /// Fetched on each use because Play.Fresh makes the windows anew.
    /// </summary>
    static Window_Start Start => Play.Window<Window_Start>(WindowName.Window_Start);

    // Game 0 unlocked, its easy mission passed, back at the start screen.
    static void PassFirstMission()
    {
        // Unlocks game 0 with the test button, starts its first mission directly, marks it won
        // through Window_Result.Succ without playing, and goes back to the start screen with
        // Btn_Other.
        Play.Do("call Window_Start Btn_GameUnLockMiss 0");
        GameManager.Instance.StartMission(MissionName.m0);
        Window_Result.Succ();
        Play.Do("call Window_Result Btn_Other");
    }

    [Fact]
    public void Scratch_UnlocksTheGameForGood_ASecondScratchFindsNoCard()
    {
        Play.Fresh();
        // The panel is opened and closed first; the first press on the scratch card unlocks game
        // 0, and after the release the card is gone, so the second press finds no active object.
        string printed = Play.Do("call Window_Start Btn_SelectMission", "call Window_Start Btn_SelectMissionBack",
            "down MissionSelectPanel/Game0/MissionScratch", "up MissionSelectPanel/Game0/MissionScratch",
            "down MissionSelectPanel/Game0/MissionScratch");
        Assert.Contains("解锁游戏  0", printed);
        Assert.Contains("no active object 'MissionSelectPanel/Game0/MissionScratch'", printed);
        // After a return to the start screen, the back button leaves the select panel hidden.
        GameManager.Instance.BackToStart();
        Play.Do("call Window_Start Btn_SelectMissionBack");
        Assert.False(Start.MissionSelectPanel.activeSelf);
    }

    [Fact]
    public void LockedGame_OpensTheMissionLockedDialog()
    {
        Play.Fresh();
        // Btn_Lock is called directly, and the dialog it opens is read from Window_CW.
        string shown = Play.Do("call Window_Start Btn_SelectMission", "call Window_Start Btn_Lock", "look Window_CW");
        Assert.Contains("CWContent \"This level is locked.", shown);
    }

    [Fact]
    public void PassedMission_ShowsItsMedalAnimatedOnce_AndOffersTheNextCard()
    {
        Play.Fresh();
        PassFirstMission();
        // Game 0's medal is still scaled above 1 right after the pass; opening the select panel
        // plays its animation, which after one second leaves it opaque at scale 0.3.
        Image medal = Start.MissionMedal[0];
        Assert.True(medal.rectTransform.localScale.x > 1f);
        Play.Do("call Window_Start Btn_SelectMission", "wait 1");
        Assert.Equal(1f, medal.color.a);
        Assert.Equal(0.3f, medal.rectTransform.localScale.x, 3);
        // The next game's scratch card is offered once game 0 is passed.
        Assert.True(Start.MissionScratch[1].gameObject.activeInHierarchy);
        // A second return to the start screen must not replay the animation, so the scale stays at
        // 0.3.
        GameManager.Instance.BackToStart();
        Play.Do("wait 0.2");
        Assert.Equal(0.3f, medal.rectTransform.localScale.x, 3);
    }

    [Fact]
    public void Difficulty_ShowsPassedOpenAndLocked_ALockedOneTakesNoTouch()
    {
        Play.Fresh();
        PassFirstMission();
        // The hard button is tried twice: the click is blocked by the window's panel, and the
        // direct call finds it not interactable. Only Btn_StartMiddle starts a mission, and for
        // game 0 that is MissionName.m1.
        string printed = Play.Do("call Window_Start Btn_DifficultySelect 0", "look Window_Difficulty",
            "click Window_Difficulty/Btn_StartDifficult", "call Window_Difficulty Btn_StartDifficult", "call Window_Difficulty Btn_StartMiddle");
        // An opaque m_Pass[0] marks game 0's easy mission as passed.
        Assert.Equal(1f, Play.Window<Window_Difficulty>(WindowName.Window_Difficulty).m_Pass[0].color.a);
        Assert.Contains("Btn_StartDifficult [button, disabled, not touchable]", printed);
        Assert.Contains("blocked by Layer_Mid/Window_Difficulty/Panel", printed);
        Assert.Contains("Btn_StartDifficult is not interactable: nothing to press", printed);
        Assert.Equal(MissionName.m1, MissionManager.Instance.m_MissionNow.m_MissionName);
    }

    [Fact]
    public void Settings_SoundPausesTheMusic_LanguageCyclesTheTexts()
    {
        Play.Fresh();
        AudioSource bgm = GameScene.GameManagerObject.GetComponent<AudioSource>();
        // One press turns the sound off and stops the music on the game manager's AudioSource, and
        // a second press turns both back on.
        string off = Play.Do("call Window_Start Btn_Setting", "call Window_Setting Btn_SoundClick", "look Window_Setting");
        Assert.Contains("SoundSliderText \"OFF\"", off);
        Assert.False(bgm.isPlaying);
        string on = Play.Do("wait 0.5", "call Window_Setting Btn_SoundClick", "look Window_Setting");
        Assert.Contains("SoundSliderText \"ON\"", on);
        Assert.True(bgm.isPlaying);
        // The language button cycles through three languages: the first press shows the Japanese
        // texts, the second the Chinese, and the third returns to English.
        string jp = Play.Do("call Window_Setting Btn_LanguageClick", "look Window_Setting");
        Assert.Contains("SoundText \"サウンド\"", jp);
        string cn = Play.Do("call Window_Setting Btn_LanguageClick", "look Window_Setting");
        Assert.Contains("LanguageText \"中文\"", cn);
        string en = Play.Do("call Window_Setting Btn_LanguageClick", "look Window_Setting");
        Assert.Contains("SoundText \"Sound\"", en);
    }

    [Fact]
    public void Collect_CountsTheUnlocked_NewUntilOpened_PagesTurn()
    {
        Play.Fresh();
        Play.Do("call Window_Start Btn_GameUnLockMiss 0");
        GameManager.Instance.StartMission(MissionName.m0);
        Play.Do("wait 4");
        // The achievement added here is read below as Item3 in the slider and as NewImages[2].
        MissionManager.Instance.m_MissionNow.AddCollect(3);
        GameManager.Instance.BackToStart();
        string shown = Play.Do("call Window_Start Btn_Collect", "look Window_Collect");
        // One achievement is unlocked out of 23.
        Assert.Contains("UnLockCollectCount \"1\"", shown);
        Assert.Contains("AllCollectCount \"23\"", shown);
        var collect = Play.Window<Window_Collect>(WindowName.Window_Collect);
        Assert.Equal(1f, collect.NewImages[2].color.a);
        // Opening the item and closing its popup and the window clears its new mark, and the
        // cleared mark is checked after the window is opened again.
        Play.Do("click Window_Collect/HSlider/Item3", "wait 0.6", "call Window_Collect Btn_UnLockPopClose", "wait 0.6", "call Window_Collect Btn_CloseCollect", "call Window_Start Btn_Collect");
        Assert.Equal(0f, collect.NewImages[2].color.a);
        // One step right moves the slider by 500 and reaches the last page, so only the left
        // button is shown; one step left returns the slider to 0.
        Play.Do("call Window_Collect Btn_SliderRight", "wait 0.2");
        Assert.Equal(-500f, collect.HSlider.anchoredPosition.x);
        Assert.True(collect.BtnLeft.gameObject.activeSelf && !collect.BtnRight.gameObject.activeSelf);
        Play.Do("call Window_Collect Btn_SliderLeft", "wait 0.2");
        Assert.Equal(0f, collect.HSlider.anchoredPosition.x);
    }

    [Fact]
    public void Collect_LockedHintShowsProgress_AndStaysShownAfterTheAd()
    {
        Play.Fresh();
        // Item6 is still locked, so its popup offers LookTips; after LookTips is called, the popup
        // is closed and opened again.
        string printed = Play.Do("call Window_Start Btn_GameUnLockMiss 0", "call Window_Start Btn_Collect",
            "click Window_Collect/HSlider/Item6", "wait 0.6", "look Window_Collect/LockPop", "call Window_Collect LookTips",
            "call Window_Collect Btn_LockPopClose", "wait 0.6", "click Window_Collect/HSlider/Item6", "wait 0.6");
        Assert.Contains("LookTips [button]", printed);
        string again = Play.Do("look Window_Collect/LockPop");
        // The reopened hint shows the progress count, and the LookTips button is gone.
        Assert.Contains("TipText \"Get tripped by a mouse 5 times (0/5)\"", again);
        Assert.DoesNotContain("LookTips", again);
    }

    [Fact]
    public void Store_AnAdGivesAGold_UnlimitedFrom1000()
    {
        Play.Fresh();
        // Gold starts at 998: the first ad gives 999, and the second gives 1000, which the store
        // shows as the infinity sign instead of a number.
        GameDataManager.Gold = 998;
        Assert.Contains("Gold \"999\"", Play.Do("call Window_Start Btn_TestBuy", "call Window_Store Btn_WatchAd", "look Window_Store"));
        string shown = Play.Do("call Window_Store Btn_WatchAd", "look Window_Store");
        Assert.Contains("InfiniteGold \"∞\"", shown);
        Assert.Equal(2, GameDataManager.AdCount);
        // The count shows again once the gold is below 1000 (the data deleted).
        Assert.Contains("Gold \"0\"", Play.Do("call Window_Store Btn_CloseWindow", "call Window_Start Btn_DeleteData", "call Window_Start Btn_TestBuy", "look Window_Store"));
    }

    [Fact]
    public void Store_AtTheAdCapShowsTheWait_AndResetsAfterAnHour()
    {
        Play.Fresh();
        // With the count at 19, the first ad gives one gold and takes the count to 20; the second
        // ad gives nothing and opens the wait popup instead.
        GameDataManager.AdCount = 19;
        string shown = Play.Do("call Window_Start Btn_TestBuy", "call Window_Store Btn_WatchAd", "call Window_Store Btn_WatchAd", "look Window_Store/WaitPop");
        Assert.Contains("AdCeiling \"No more videos for now.", shown);
        // The wait text is 01:00:00, or a few seconds under it if time passed before the look.
        Assert.Matches("WaitText \"(01:00:00|00:59:5\\d)\"", shown);
        Assert.Equal(1, GameDataManager.Gold);
        // An hour later.
        PlayerPrefs.SetString("AdCellTime", (long.Parse(PlayerPrefs.GetString("AdCellTime")) - 3601).ToString());
        // With the stored time moved back 3601 seconds, the next ad pays again and the count
        // starts over at 1.
        Play.Do("call Window_Store Btn_CloseWindow", "call Window_Start Btn_TestBuy", "call Window_Store Btn_WatchAd");
        Assert.Equal(2, GameDataManager.Gold);
        Assert.Equal(1, GameDataManager.AdCount);
    }

    [Fact]
    public void TestButtons_UnlockAll_StoreRatesOnce_DeleteMakesAFirstStart()
    {
        Play.Fresh();
        // After one second, the last unlock button, UnLock[7], can be pressed.
        Play.Do("call Window_Start Btn_UnLockMission", "wait 1");
        Assert.True(Start.UnLock[7].GetComponent<Button>().interactable);
        // Rating from the store opens a store address; when the store is reopened, the rate text
        // is no longer shown.
        string printed = Play.Do("call Window_Start Btn_TestBuy", "look Window_Store", "call Window_Store Btn_Like",
            "call Window_Store Btn_CloseWindow", "call Window_Start Btn_TestBuy");
        Assert.Contains("TapLikeText \"Rate Us\"", printed);
        Assert.Contains("[url] https://play.google.com/store/apps/details?id=", printed);
        Assert.DoesNotContain("TapLikeText", Play.Do("look Window_Store"));
        // After the data is deleted and the start screen is shown again, the select panel looks as
        // it does at a first start: the first scratch card and its mask are back.
        Play.Do("call Window_Store Btn_CloseWindow", "call Window_Start Btn_DeleteData");
        GameManager.Instance.BackToStart();
        Play.Do("call Window_Start Btn_SelectMission");
        Assert.True(Start.MissionScratch[0].gameObject.activeInHierarchy);
        Assert.True(Start.FirstMask[0].enabled);
    }

    [Fact]
    public void BuyAllTips_UnpaidBuysNothing_AndRestoreFails()
    {
        Play.Fresh();
        // With billing unpaid, confirming the buy dialog leaves BuyAllTips unsaved.
        string printed = Play.Do("call Window_Start Btn_Shop", "look Window_CW", "call Window_CW Btn_CWYes");
        // Init hides the restore button; its handler is run as the button would.
        Start.Btn_ReturnBuy();
        printed += Play.Do("look Window_CW");
        Assert.Contains("CWContent \"Unlock all hints for ¥12.00?\"", printed);
        Assert.Contains("CWContent \"Restore failed\"", printed);
        Assert.False(GameDataManager.GetSetttingData("BuyAllTips"));
    }

    [Fact]
    public void BuyAllTips_PaidSavesTheBuy_AndRestoreSucceeds()
    {
        Play.Fresh();
        // The flag is static and shared, so it is reset in finally to keep later tests, which run
        // one at a time, unpaid.
        BillingService.Paid = true;
        try
        {
            Play.Do("call Window_Start Btn_Shop", "call Window_CW Btn_CWYes");
            Assert.True(GameDataManager.GetSetttingData("BuyAllTips"));
            Start.Btn_ReturnBuy();
            Assert.Contains("CWContent \"Purchases restored\"", Play.Do("look Window_CW"));
        }
        finally { BillingService.Paid = false; }
    }

    [Fact]
    public void Links_OpenTheGooglePlayAddresses_MoreGamesNamesTheOthers()
    {
        Play.Fresh();
        // Six lines open an address: Like, OtherGame 1, OtherGame 5, Company, Taptap and Weibo.
        // Btn_MoreGame only shows the panel, and the click on Btn_Close hides it.
        string printed = Play.Do("call Window_Start Btn_Like", "call Window_Start Btn_MoreGame", "look Window_Start/MoreGamePanel",
            "call Window_Start Btn_OtherGame 1", "call Window_Start Btn_OtherGame 5", "click Window_Start/MoreGamePanel/Btn_Close",
            "call Window_Start Btn_Company", "call Window_Start Btn_Taptap", "call Window_Start Btn_Weibo");
        Assert.Contains("MoreGameText \"More Games\"", printed);
        Assert.Contains("[url] https://play.google.com/store/apps/details?id=YOUR_PACKAGE_NAME_5", printed);
        Assert.Equal(6, Regex.Matches(printed, @"\[url\] ").Count);
        Assert.False(Start.MoreGamePanel.activeSelf);
    }
}
