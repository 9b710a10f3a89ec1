/* Tests of the game's components and services at work in the running game: guide, log window,
   animations, input helpers, top toast, analytics, ads and sound. Components that no prefab holds are
   built inside a running mission, which the next start removes. */
using System;
using System.Linq;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;
using Xunit;
using static Prefabs;

public class ComponentsTests
{
    // A running mission (the paper) to build on, its intro card over.
    static Transform Stage()
    {
        Play.Fresh();
        GameManager.Instance.StartMission(MissionName.m3);
        Play.Do("wait 4");
        // Objects built on this transform belong to the mission, so the next Play.Fresh removes
        // them.
        return MissionManager.Instance.m_MissionNow.transform;
    }

    static PlayFrameBySprites Frames(Transform p, PlayFrameType type, PlayFrameEndType end, int loop)
    {
        var a = Img("Anim", p, 0, 0, 100, 100).gameObject.AddComponent<PlayFrameBySprites>();
        a.m_SpriteList = Sprs("A", "B", "C");
        // Each frame lasts one host frame, so every Host.Frame advances one sprite.
        a.m_FrameTime = Host.FrameTime;
        // Set returns the component, which lets the three settings be chained.
        return a.Set("m_PlayType", type).Set("m_EndType", end).Set("m_Loop", loop);
    }

    // The sprites shown over n frames from Play.
    static string Played(PlayFrameBySprites a, int n)
    {
        a.Play();
        string s = a.GetComponent<Image>().sprite.name;
        // The sprite right after Play is the first letter, and each of the n - 1 frames adds one
        // more.
        for (int i = 1; i < n; i++) { Host.Frame(); s += a.GetComponent<Image>().sprite.name; }
        // One more frame lets the end action (stay, disable or destroy) take effect before the
        // caller checks.
        Host.Frame();
        return s;
    }

    [Fact]
    public void Guide_PassesATapInsideItsCircleToWhatIsBeneath()
    {
        Transform m = Stage();
        bool tapped = false, done = false;
        Btn("Under", m, 0, 0, 100, 100).GetComponent<Button>().onClick.AddListener(() => tapped = true);
        var guide = Img("Guide", m, 0, 0, 640, 1136, true).gameObject.AddComponent<Guide>();
        guide.m_FingerTrans = Img("Finger", guide.transform, 0, 0, 60, 60).rectTransform;
        guide.m_GuideText = Txt("GuideText", guide.transform, 0, 300, 400, 60);
        Host.Frame();
        guide.Init();
        guide.InitClick(new Vector2(80, 0), 80, "Tap", () => done = true, 0, "Tap here");
        // (320, 900) lies far from the circle, so the guide must keep the tap, leave the text and
        // not reach the button.
        Host.Click(new Vector2(320, 900));
        Assert.False(tapped || guide.m_GuideText.text != "Tap here");
        // (340, 580) falls on the Under button, near the circle's centre. The tap passes through,
        // runs the callback and hides the guide.
        Host.Click(new Vector2(340, 580));
        Assert.True(tapped && done && !guide.gameObject.activeSelf);
        var list = Img("List", m, 0, 0, 200, 200, true).gameObject.AddComponent<ScrollRect>();
        list.content = Rect("Content", list.transform, 0, 0, 200, 400);
        // The mode argument 1 makes this a drag. Its callback sets done to false, so the later
        // !done shows that the callback ran.
        guide.InitClick(new Vector2(80, 0), 80, "Drag", () => done = false, 1);
        // The drag starts at screen centre and must pass through the guide, scrolling the list
        // content by more than 50.
        Host.Drag(new Vector2(320, 568), new Vector2(0, 60));
        Assert.True(!done && list.content.anchoredPosition.y > 50f);
    }

    [Fact]
    public void LogToScreen_DrawsTheLog_CollapseClearAndCloseWork()
    {
        Transform m = Stage();
        Node("Console", m, 0, 0, 10, 10, typeof(LogToScreen));
        Host.Frame();
        Debug.Log("hello");
        Debug.Log("hello");
        Host.Frame();
        // Identical logs draw one label each until Collapse merges them.
        Assert.Equal(2, GUI.Drawn.Count(d => d == "Label: hello"));
        Host.PressGUI("Collapse");
        Play.Do("wait 0.1");
        Assert.Equal(1, GUI.Drawn.Count(d => d == "Label: hello"));
        Host.PressGUI("Clear");
        Host.PressGUI("Close");
        // Clear drops both hellos, and Close stops drawing, so "quiet", logged while closed, draws
        // nothing.
        Play.Do("wait 0.1");
        Debug.Log("quiet");
        Host.Frame();
        Assert.Empty(GUI.Drawn);
        Debug.LogError("boom");
        Host.Frame();
        // The error reopens the window. Its first labels are the message logged while closed and
        // then the error.
        Assert.Equal(new[] { "Window: Console", "Label: quiet", "Label: boom" }, GUI.Drawn.Take(3));
    }

    [Fact]
    public void PlayFrameBySprites_PlaysForwardAndPingPong_ThenEndsAsSet()
    {
        Transform m = Stage();
        var none = Frames(m, PlayFrameType.Forward, PlayFrameEndType.None, 1);
        var hide = Frames(m, PlayFrameType.PingPong, PlayFrameEndType.Disable, 1);
        var kill = Frames(m, PlayFrameType.Forward, PlayFrameEndType.Destroy, 2);
        Host.Frame();
        // Forward with one loop gives A, B, C and then holds C. PingPong gives A B C B A and then
        // disables itself. Two loops give ABC twice and then destroy the object.
        Assert.Equal("ABCC", Played(none, 4));
        Assert.Equal("ABCBA", Played(hide, 5));
        Assert.Equal("ABCABC", Played(kill, 6));
        // Unity's overloaded == makes a destroyed component compare equal to null.
        Assert.True(none.gameObject.activeSelf && !hide.gameObject.activeSelf && kill == null);
    }

    [Fact]
    public void MPointClick_TouchesReachTheMission_TheMouthShutsAtItsAnimationEnd()
    {
        Play.Fresh();
        GameManager.Instance.StartMission(MissionName.m11);
        var m = (Mission12)MissionManager.Instance.m_MissionNow;
        // After the 4 s intro, a press on the mouth is expected to show its open sprite.
        Play.Do("wait 4", "down Mouth");
        Assert.Equal("Mouth_Open0", m.Mouth.sprite.name);
        Play.Do("up Mouth", "wait 1.2");
        Assert.Equal("Mouth_Closed", m.Mouth.sprite.name);
        // The drag on the gun must play the shoot sound, and 3 s later the result window's second
        // result object must be shown.
        Assert.Contains("[sound] effect_Shoot", Play.Do("drag Gun 0 40", "wait 3"));
        Assert.True(Play.Window<Window_Result>(WindowName.Window_Result).m_ResultGos[1].activeSelf);
    }

    [Fact]
    public void UIAnim_TheCatRunsThereAndCallsBack_StandsAndChangesSprite()
    {
        Transform m = Stage();
        foreach (Type type in new[] { typeof(UIAnim), typeof(UIImageAnim) })
        {
            Image img = Img("Cat", m, 0, 0, 100, 100);
            // m_Loop is -1 and frames last 0.3 s, so at 0.4 s the second sprite, Run1, is showing.
            var frames = img.gameObject.AddComponent<PlayFrameBySprites>().Set("m_Loop", -1).Set("m_FrameTime", 0.3f);
            frames.m_SpriteList = Sprs("Run0", "Run1");
            // The component is held as dynamic so that the same calls to CatRun, SetStand and
            // ChangeSprite serve both types.
            dynamic cat = img.gameObject.AddComponent(type).Set("m_PlayFrame", frames).Set("m_RectTransform", img.rectTransform).Set("m_Image", img);
            bool there = false;
            Host.Frame();
            cat.CatRun(new Vector2(200, 0), 1f, (Action)(() => there = true));
            Play.Do("wait 0.4");
            Assert.Equal("Run1", img.sprite.name);
            // The total wait is 1.2 s, longer than the 1 s run, so the callback has fired and the
            // cat stands at (200, 0).
            Play.Do("wait 0.8");
            Assert.True(there && img.rectTransform.anchoredPosition == new Vector2(200, 0));
            cat.SetStand();
            Assert.Equal("CatM2_01_0023_猫", img.sprite.name);
            cat.ChangeSprite("Tip_10_1");
            Assert.Equal("Tip_10_1", img.sprite.name);
        }
    }

    [Fact]
    public void MoveBG_ScrollsTwoPanelsEndToEnd()
    {
        Transform m = Stage();
        var bg = Node("BG", m, 0, 0, 10, 10).AddComponent<MoveBG>();
        bg.backGroundCanvasA = Rect("A", m, 0, 0, 300, 100);
        bg.backGroundCanvasB = Rect("B", m, 0, 0, 300, 100);
        for (int i = 0; i < 100; i++) Host.Frame();
        // With B at 0, the sum puts A at 300, exactly one 300-wide panel from B.
        Assert.Equal(new Vector2(300, 0), bg.backGroundCanvasA.anchoredPosition + bg.backGroundCanvasB.anchoredPosition);
        Assert.Equal(0f, bg.backGroundCanvasB.anchoredPosition.x);
    }

    [Fact]
    public void Rotate_SpinsAHundredDegreesASecond()
    {
        Transform m = Stage();
        var spin = Node("Spin", m, 0, 0, 10, 10, typeof(Rotate));
        Play.Do("wait 1");
        // The check reads eulerAngles.y and allows 100 ± 1 degrees for frame timing.
        Assert.InRange(spin.transform.eulerAngles.y, 99f, 101f);
    }

    [Fact]
    public void ExchangeImage_ShowsEachPictureInTurnThenRunsItsEvent()
    {
        Transform m = Stage();
        var ex = Node("Exchange", m, 0, 0, 10, 10).AddComponent<ExchangeImage>();
        ex.play = Arr(3, i => Node("P" + i, m, 0, 0, 10, 10));
        ex.play[1].SetActive(false);
        ex.play[2].SetActive(false);
        int ended = 0;
        ex.UseEvents = new UnityEvent();
        ex.UseEvents.AddListener(() => ended++);
        ex.PlayAnim();
        Play.Do("wait 2.2");
        // At 2.2 s the first picture has given way to the second.
        Assert.True(ex.play[1].activeSelf && !ex.play[0].activeSelf);
        Play.Do("wait 2");
        // At 4.2 s the third picture shows, but the event has not yet run.
        Assert.True(ex.play[2].activeSelf && ended == 0);
        Play.Do("wait 2.5");
        // By 6.7 s the event has run exactly once.
        Assert.Equal(1, ended);
        // The first player is stopped, so only the looping one drives the shared pictures.
        ex.StopAnim();
        var loop = Node("Loop", m, 0, 0, 10, 10).AddComponent<ExchangeImage>();
        loop.play = ex.play;
        loop.gameAnimType = GameAnimType.ShortLoop;
        loop.PlayAnim();
        Play.Do("wait 0.4");
        // PlayAnim shows the first picture again even though the third was left showing. The short
        // loop switches within 0.7 s, far faster than the 2 s pace above.
        Assert.True(ex.play[0].activeSelf && !ex.play[1].activeSelf);
        Play.Do("wait 0.3");
        Assert.True(ex.play[1].activeSelf && !ex.play[0].activeSelf);
    }

    [Fact]
    public void UIDETB_ScratchesAsItsChosenShapeWhileHeld()
    {
        Transform m = Stage();
        var card = Node("Card", m, 0, 0, 40, 40, typeof(RawImage), typeof(UIDETB));
        card.GetComponent<RawImage>().texture = ScratchTexture();
        var d = card.GetComponent<UIDETB>();
        d.m_DrawShape = UIDETB.DrawShape.Circle;
        d.m_EventTriggerBegin = new EventTrigger();
        d.m_EventTriggerComplete = new EventTrigger();
        Host.Frame();
        Host.PointerDown(Host.ScreenCenter((RectTransform)card.transform));
        Host.Frame();
        // The brush (40 wide) covers the card's middle, not its corners.
        Assert.True(d.m_nowTex.GetPixel(20, 20).a == 0f && d.m_nowTex.GetPixel(1, 1).a == 1f);
        Host.PointerUp(Host.ScreenCenter((RectTransform)card.transform));
    }

    [Fact]
    public void MulitComplete_ActsOnceCalledEnoughTimes()
    {
        Transform m = Stage();
        var mc = Node("Multi", m, 0, 0, 10, 10).AddComponent<MulitComplete>();
        mc.needNumber = 2;
        mc.closeObjects = new[] { Node("Old", m, 0, 0, 10, 10) };
        mc.openObjects = new[] { Node("New", m, 0, 0, 10, 10) };
        mc.openObjects[0].SetActive(false);
        mc.useRsult = new[] { new UnityEvent() };
        mc.useRsult[0].AddPersistentListener(SoundManager.Instance, "PlayEffect", "effect_success");
        // An empty result means the first call logged nothing, so no sound played.
        Assert.Equal("", Play.Do("call MulitComplete complete"));
        Assert.True(mc.closeObjects[0].activeSelf);
        // The second call reaches needNumber 2. It plays the sound, hides Old and shows New.
        Assert.Contains("[sound] effect_success", Play.Do("call MulitComplete complete"));
        Assert.True(!mc.closeObjects[0].activeSelf && mc.openObjects[0].activeSelf);
    }

    [Fact]
    public void ComponentCursorMove_BobsWhileShownAndHoldsWhileHidden()
    {
        Transform m = Stage();
        var cursor = Node("Cursor", m, 0, 0, 10, 10);
        cursor.AddComponent<ComponentCursorMove>().m_Direction = CursorDirection.Up;
        Play.Do("wait 0.4");
        // The last argument is the allowed error, 0.1.
        Assert.Equal(14.4f, cursor.transform.localPosition.y, 0.1f);
        cursor.SetActive(false);
        Play.Do("wait 0.6");
        // While inactive, the cursor holds the height it had when hidden.
        Assert.Equal(14.4f, cursor.transform.localPosition.y, 0.1f);
        cursor.SetActive(true);
        Play.Do("wait 0.6");
        // 0.6 s after being shown again, it is back at 0.
        Assert.Equal(0f, cursor.transform.localPosition.y, 0.1f);
    }

    [Fact]
    public void M12Scale_APinchWithTwoTouchesScales()
    {
        Transform m = Stage();
        var scale = Node("Scale", m, 0, 0, 10, 10, typeof(M12Scale));
        Host.Frame();
        foreach (float d in new[] { 100f, 130f })
        {
            Host.SetTouches(new Touch { position = new Vector2(320 - d, 568), phase = TouchPhase.Moved },
                new Touch { fingerId = 1, position = new Vector2(320 + d, 568), phase = TouchPhase.Moved });
            Host.Frame();
        }
        Host.SetTouches();
        Host.Frame();
        // With the touches cleared, the pinch from 200 apart to 260 apart is expected to leave a
        // scale near 3.
        Assert.InRange(scale.transform.localScale.x, 2.9f, 3.1f);
    }

    [Fact]
    public void ComponentSound_AndShowTop_TouchPlaysASoundAndShowsATopText()
    {
        Transform m = Stage();
        Img("Bell", m, 0, 0, 100, 100, true).gameObject.AddComponent<ComponentSound>().m_SoundName = "effect_Dog";
        Img("Hint", m, 0, 200, 100, 100, true).gameObject.AddComponent<ShowTop>().m_TextID = "107";
        var onShow = Node("OnShow", m, 0, 0, 10, 10);
        onShow.SetActive(false);
        onShow.AddComponent<ComponentEnableShowTop>().m_TextID = "104";
        Host.Frame();
        Assert.Contains("[sound] effect_Dog", Play.Do("click Bell"));
        Text top = UIRoot.Instance.m_TopText;
        Play.Do("click Hint");
        Assert.Equal("No more videos for now. Please come back later.", top.text);
        float a = top.color.a;
        Play.Do("wait 2");
        // Comparing a tuple shows both alpha values when the check fails: 1 when the toast appears
        // and 0 after 2 s.
        Assert.Equal((1f, 0f), (a, top.color.a));
        Play.Do("call Window_Bag Btn_Setting", "call Window_Bag Btn_Language");
        onShow.SetActive(true);
        string shown = top.text;
        Play.Do("call Window_Bag Btn_Language", "call Window_Bag Btn_Language");
        // The text was read after the language press, so it is the 104 text in the newly chosen
        // language.
        Assert.Equal("行き詰まった？ヒントを見てみよう", shown);
    }

    [Fact]
    public void Analytics_StartsOnceTheNetworkIsReachable_PollingEveryThreeSeconds()
    {
        Transform m = Stage();
        var td = Node("Analytics", m, 0, 0, 10, 10).AddComponent<StartTalkingData>();
        // Only events after n are counted, so events from earlier tests are ignored.
        int n = TalkingDataGA.Events.Count;
        Host.SetReachability(NetworkReachability.NotReachable);
        td.Init();
        Play.Do("wait 4");
        Host.SetReachability(NetworkReachability.ReachableViaLocalAreaNetwork);
        Play.Do("wait 1");
        // One second after the network becomes reachable, nothing has been sent yet.
        Assert.Equal(n, TalkingDataGA.Events.Count);
        Play.Do("wait 8");
        Assert.Equal(new[] { "OnStart YOUR_TALKINGDATA_APP_ID Google", "SetAccount device", "SetAccountType ANONYMOUS",
            "SetGameServer " + CurrentBundleVersion.version }, TalkingDataGA.Events.Skip(n));
    }

    [Fact]
    public void Analytics_ReportsMissionsLevelsAdRewardsAndCharges()
    {
        Play.Fresh();
        int n = TalkingDataGA.Events.Count;
        Play.Do("call Window_Start Btn_GameUnLockMiss 3", "call Window_Start Btn_DifficultySelect 3",
            "call Window_Difficulty Btn_StartSimple", "wait 4", "call Window_Bag Btn_Setting", "call Window_Bag Btn_Shop",
            "call Window_CW Btn_CWYes", "call Window_Bag Btn_CloseSetting", "call Mission4 DoFail Pause", "wait 2.5", "call Window_Result Btn_Restart", "wait 4",
            "call Window_Bag Btn_Setting", "call Window_Bag Btn_SkipMission", "call Window_CW Btn_CWYes");
        // Joining with "|" makes each expected string require a run of consecutive events in
        // exactly that order.
        string events = string.Join("|", TalkingDataGA.Events.Skip(n));
        foreach (string e in new[] { "OnBegin 关卡2-1|OnChargeRequest 订单全部提示 全部提示 12 CNY|OnFailed 关卡2-1 关卡失败|OnBegin 关卡2-1",
            "SetLevel 5|OnCompleted 关卡2-1|OnReward 1 看广告得金币|OnEvent 看广告得金币|OnPurchase 看广告提示_关卡4 1" })
            Assert.Contains(e, events);
    }

    [Fact]
    public void Ads_BannerWithTheBag_ClueOnPauseAndResult_InterstitialAfterItsCoolDown()
    {
        Play.Fresh();
        // Waiting out the ad cool-down first lets the next mission start show an interstitial.
        Play.Do("wait " + AppConst.NormalAdCd);
        int n = AdService.InterstitialCount;
        GameManager.Instance.StartMission(MissionName.m3);
        GameManager.Instance.StartMission(MissionName.m3);
        Play.Do("wait 4");
        // Two starts give one interstitial, because the second falls inside the cool-down begun by
        // the first.
        Assert.Equal(n + 1, AdService.InterstitialCount);
        Assert.True(AdService.BannerShown);
        Play.Do("pause");
        Assert.True(AdService.ClueShown && !AdService.BannerShown);
        Play.Do("call Window_Pause Close");
        Assert.True(!AdService.ClueShown && AdService.BannerShown);
        Window_Result.Fail(0);
        Assert.True(AdService.ClueShown && !AdService.BannerShown);
        GameManager.Instance.BackToStart();
        Assert.False(AdService.ClueShown || AdService.BannerShown);
    }

    [Fact]
    public void Sound_PlaysFromTheBundle_SilentWhileOff_EffectsEvenWhilePaused()
    {
        Stage();
        string paused = Play.Do("call Window_Bag Btn_Setting", "call SoundManager PlayEffectLoop effect_MomPat",
            "call SoundManager PlayEffect effect_Dog");
        Assert.Equal(0f, Time.timeScale);
        // Opening the settings sets the time scale to 0, yet effects and looping effects still
        // play.
        Assert.Contains("[sound] effect_MomPat (loop)\n[sound] effect_Dog", paused);
        string off = Play.Do("call Window_Bag Btn_Sound", "call SoundManager PlayEffect effect_Dog",
            "call SoundManager PlayEffectLoop effect_ManWalk", "call SoundManager PlayBGM");
        Assert.DoesNotContain("[sound]", off);
        // With sound off, no effect, loop or BGM is logged, and every AudioSource on the game
        // manager is stopped.
        Assert.All(GameScene.GameManagerObject.GetComponents<AudioSource>(), a => Assert.False(a.isPlaying));
        Assert.Contains("[sound] Bgm_Normal (loop)", Play.Do("call Window_Bag Btn_Sound"));
        // Turning sound back on restarts the BGM, which plays on the game manager's third
        // AudioSource.
        Assert.True(GameScene.GameManagerObject.GetComponents<AudioSource>()[2].isPlaying);
    }
}
