/* Part of the player stand-in: the prefabs that Unity's editor would have made. One builder per prefab
   the game loads from the "prefabs" bundle, holding only the objects and serialized values that the
   game's code reads, laid out portrait (640 x 1136, positions from the parent's centre). Backgrounds come
   first (behind), buttons later; buttons are named after their Btn_ handler, other objects after their
   field. Sprites the code swaps between are blank placeholders named for what they show. */
using System;
using UnityEngine;
using UnityEngine.UI;

public static partial class Prefabs
{
    static bool s_Registered;
    static readonly string[] Lang = { "_cn", "_en", "_jp" };

    // Hands every prefab to the stand-in's "prefabs" bundle, once per process.
    public static void RegisterAll()
    {
        if (s_Registered) return;
        s_Registered = true;
        GameObject item = BagItem(), floating = Floating();
        // Registering prefabs at run time works only with this stub's AssetBundle: Unity's
        // AssetBundle has no method for adding assets, because a real bundle gets its prefabs when
        // it is built and at run time can only be loaded from.
        foreach (var p in new[] { Window_Start(), Window_Bag(item, floating), Window_Result(), Window_CW(), Window_Pause(),
            Window_Store(), Window_Setting(), Window_AlreadyBuyTip(), Window_Collect(), Window_Difficulty(),
            MissionMask(), TipCard(), item, floating })
            AssetBundle.AddAsset("prefabs", p);
        foreach (var m in Missions.Builders)
        {
            var go = m.Value();
            go.name = m.Key;
            AssetBundle.AddAsset("prefabs", go);
        }
    }

    #region helpers
    public static GameObject Node(string name, Transform p, float x, float y, float w, float h, params Type[] c)
        => Build.Node(name, p, new Vector2(x, y), new Vector2(w, h), c);

    public static RectTransform Rect(string name, Transform p, float x, float y, float w, float h)
        => (RectTransform)Node(name, p, x, y, w, h).transform;

    public static Image Img(string name, Transform p, float x, float y, float w, float h, bool ray = false, float alpha = 1f)
    {
        var i = Node(name, p, x, y, w, h, typeof(Image)).GetComponent<Image>();
        i.raycastTarget = ray;
        if (alpha != 1f) i.color = new Color(1f, 1f, 1f, alpha);
        return i;
    }

    // A button: a raycast-target Image with a Button (onClick is not wired: `call` stands for it).
    public static Image Btn(string name, Transform p, float x, float y, float w, float h)
    {
        var i = Img(name, p, x, y, w, h, true);
        i.gameObject.AddComponent<Button>();
        return i;
    }

    // A label, never a raycast target.
    public static Text Txt(string name, Transform p, float x, float y, float w, float h, string text = "")
    {
        var t = Node(name, p, x, y, w, h, typeof(Text)).GetComponent<Text>();
        t.raycastTarget = false;
        t.text = text;
        return t;
    }

    // The label filling a button.
    public static Text Label(Image b, string name = "Text") => Txt(name, b.transform, 0, 0, b.rectTransform.sizeDelta.x, b.rectTransform.sizeDelta.y);

    // A full-screen dimming background that stops touches reaching what is behind.
    public static Image Dim(Transform p) { var i = Img("Bg", p, 0, 0, 640, 1136, true); i.color = new Color(0f, 0f, 0f, 0.6f); return i; }

    // A close button wired as in the editor: onClick -> panel.SetActive(false).
    public static Image Closer(string name, GameObject panel, float x, float y)
    {
        var b = Btn(name, panel.transform, x, y, 70, 70);
        // This stub's onClick lets a persistent listener be added at run time, which Unity's
        // UnityEvent does not. In Unity, persistent calls come from serialized data set up in the
        // Inspector or from the editor-only UnityEventTools.
        b.GetComponent<Button>().onClick.AddPersistentListener(panel, "SetActive", false);
        return b;
    }

    // A blank placeholder sprite (200 x 100) named for what it shows.
    public static Sprite Spr(string name)
    {
        var s = Sprite.Create(s_Blank ??= new Texture2D(1, 1) { name = "blank" }, new UnityEngine.Rect(0, 0, 200, 100), new Vector2(0.5f, 0.5f));
        s.name = name;
        return s;
    }
    static Texture2D s_Blank;
    public static Sprite[] Sprs(params string[] names) => Arr(names.Length, i => Spr(names[i]));
    public static T[] Arr<T>(int n, Func<int, T> f) { var a = new T[n]; for (int i = 0; i < n; i++) a[i] = f(i); return a; }

    static T Window<T>(string name, Depth depth) where T : WindowBase
    {
        var go = Build.Prefab(name, typeof(T));
        ((RectTransform)go.transform).sizeDelta = new Vector2(640, 1136);
        var w = go.GetComponent<T>();
        w.m_Depth = depth;
        return w;
    }

    // The scratch card's picture: opaque pixels, small enough that one touch at its centre clears it.
    public static Texture2D ScratchTexture()
    {
        var tex = new Texture2D(40, 40, TextureFormat.RGBA32, false);
        tex.name = "Scratch";
        for (int x = 0; x < 40; x++)
            for (int y = 0; y < 40; y++)
                tex.SetPixel(x, y, new Color(0.6f, 0.6f, 0.6f, 1f));
        tex.Apply();
        return tex;
    }
    #endregion

    public static GameObject Window_Start()
    {
        var w = Window<Window_Start>("Window_Start", Depth.Down);
        var t = w.transform;
        Img("Bg", t, 0, 0, 640, 1136, true);
        w.Cloud = new[] { Img("Cloud", t, 300, 440, 500, 160).rectTransform };
        w.StartImage = Arr(3, i => Img("StartImage" + Lang[i], t, 0, 40, 640, 500).gameObject);
        w.PeopleRun = Arr(5, i => Img("PeopleRun" + i, t, -450, -300, 80, 120).rectTransform);
        w.Title = Img("Title", t, 0, 330, 500, 200);
        w.TitleSprites = Sprs("Title_cn", "Title_en", "Title_jp");
        Btn("Btn_SelectMission", t, 0, -150, 300, 120);
        Btn("Btn_Setting", t, -250, 500, 90, 90);
        Btn("Btn_Shop", t, 250, 500, 90, 90);
        w.BtnRerurnBuy = Btn("Btn_ReturnBuy", t, 250, 390, 90, 90).gameObject;
        Btn("Btn_Collect", t, -225, -470, 100, 100);
        Btn("Btn_Like", t, -75, -470, 100, 100);
        w.MoreImage = Btn("Btn_MoreGame", t, 75, -470, 100, 100);
        w.MoreSprites = Sprs("MoreGame_cn", "MoreGame_en");
        Btn("Btn_Company", t, 225, -470, 100, 100);

        // The mission select panel: one cell per game (8), three medals per game (24 missions).
        var panel = Node("MissionSelectPanel", t, 0, 0, 640, 1136);
        var pt = panel.transform;
        w.MissionSelectPanel = panel;
        Img("Bg", pt, 0, 0, 640, 1136, true);
        Btn("Btn_SelectMissionBack", pt, -260, 500, 90, 90);
        w.UnLock = new Image[8]; w.GameContent = new Image[8]; w.MissionLock = new Image[8]; w.MissionLockBtn = new Image[8];
        w.GuideFinger = new Image[8]; w.MissionScratch = new RawImage[8]; w.MissionMedal = new Image[24]; w.FirstMask = new Image[7];
        for (int i = 0; i < 8; i++)
        {
            var g = Node("Game" + i, pt, i % 2 == 0 ? -155 : 155, 330 - i / 2 * 220, 290, 200).transform;
            w.GameContent[i] = Img("GameContent", g, 0, 0, 290, 200, false, 0f);
            var un = w.UnLock[i] = Btn("UnLock", g, 0, 0, 290, 200);
            un.raycastTarget = false;
            un.color = new Color(1f, 1f, 1f, 0f);
            un.GetComponent<Button>().interactable = false;
            for (int k = 0; k < 3; k++)
                w.MissionMedal[i * 3 + k] = Img("Medal" + k, g, -60 + 60 * k, -70, 50, 50, false, 0f);
            w.MissionLock[i] = Img("MissionLock", g, 0, 0, 290, 200);
            w.MissionLockBtn[i] = Btn("Btn_Lock", g, 0, 0, 290, 200);
            w.MissionLockBtn[i].color = new Color(1f, 1f, 1f, 0f);
            var s = Node("MissionScratch", g, 0, 0, 290, 200, typeof(RawImage), typeof(UIDETB));
            s.GetComponent<RawImage>().texture = ScratchTexture();
            var d = s.GetComponent<UIDETB>();
            d.m_EventTriggerBegin = new EventTrigger();
            d.m_EventTriggerComplete = new EventTrigger();
            // Scratching game i's card unlocks its first mission (3 i), and so the game.
            d.m_EventTriggerComplete.AddPersistentListener(w, "Btn_GameUnLockMiss", i * 3);
            s.SetActive(false);
            w.MissionScratch[i] = s.GetComponent<RawImage>();
            w.GuideFinger[i] = Img("GuideFinger", g, -30, -30, 60, 60, false, 0f);
            if (i > 0)
            {
                var m = w.FirstMask[i - 1] = Img("FirstMask", g, 0, 0, 290, 200, true);
                m.color = new Color(0f, 0f, 0f, 0.6f);
                m.enabled = false;
            }
        }
        panel.SetActive(false);

        var more = w.MoreGamePanel = Node("MoreGamePanel", t, 0, 0, 640, 1136);
        Dim(more.transform);
        w.MoreGameText = Txt("MoreGameText", more.transform, 0, 380, 500, 80);
        w.OtherGameText = Arr(5, i => Label(Btn("Btn_OtherGame" + (i + 1), more.transform, 0, 240 - i * 130, 420, 100)));
        Closer("Btn_Close", more, 250, 480);
        more.SetActive(false);
        return w.gameObject;
    }

    public static GameObject Window_Difficulty()
    {
        var w = Window<Window_Difficulty>("Window_Difficulty", Depth.Mid);
        var t = w.transform;
        Dim(t);
        Img("Panel", t, 0, 0, 520, 640, true);
        string[] names = { "Btn_StartSimple", "Btn_StartMiddle", "Btn_StartDifficult" };
        w.m_Text = new Text[3]; w.m_Button = new Image[3]; w.m_Pass = new Image[3]; w.m_Shadow = new Image[3];
        for (int i = 0; i < 3; i++)
        {
            var b = w.m_Button[i] = Btn(names[i], t, 0, 150 - i * 150, 360, 120);
            w.m_Text[i] = Label(b);
            w.m_Pass[i] = Img("Pass", b.transform, 140, 0, 80, 80, false, 0f);
            var sh = w.m_Shadow[i] = Img("Shadow", b.transform, 0, 0, 360, 120);
            sh.color = new Color(0f, 0f, 0f, 0f);
        }
        Btn("Btn_CloseWindow", t, 220, 280, 70, 70);
        return w.gameObject;
    }

    public static GameObject Window_Setting()
    {
        var w = Window<Window_Setting>("Window_Setting", Depth.Mid);
        var t = w.transform;
        Dim(t);
        Img("Panel", t, 0, 0, 500, 500, true);
        w.m_LanguageText = Label(Btn("Btn_LanguageClick", t, 0, 100, 300, 90), "LanguageText");
        w.m_SoundText = Txt("SoundText", t, -110, -50, 200, 60);
        var s = w.m_SoundTrigger = Btn("Btn_SoundClick", t, 100, -50, 160, 70);
        w.m_SoundBtnTrans = Img("SoundBtn", s.transform, -41, 0, 70, 70).rectTransform;
        w.m_SoundSliderText = Label(s, "SoundSliderText");
        Btn("Btn_CloseWindow", t, 210, 210, 70, 70);
        return w.gameObject;
    }

    public static GameObject Window_Collect()
    {
        var w = Window<Window_Collect>("Window_Collect", Depth.Mid);
        var t = w.transform;
        Img("Bg", t, 0, 0, 640, 1136, true);
        w.UnLockCollectCount = Txt("UnLockCollectCount", t, -40, 420, 80, 60);
        w.AllCollectCount = Txt("AllCollectCount", t, 40, 420, 80, 60);
        // 23 achievements on two pages 500 wide: 1..11 on the first, 12..23 on the second.
        w.HSlider = Rect("HSlider", t, 0, 0, 1000, 700);
        w.m_BtnItem = new Image[23]; w.m_UnlockCollect = new Image[23]; w.NewImages = new Image[23];
        for (int k = 1; k <= 23; k++)
        {
            int page = k < 12 ? 0 : 1, j = page == 0 ? k - 1 : k - 12;
            var b = w.m_BtnItem[k - 1] = Btn("Item" + k, w.HSlider, page * 500 + (j % 3 - 1) * 150, 225 - j / 3 * 150, 130, 130);
            w.m_UnlockCollect[k - 1] = Img("Unlocked", b.transform, 0, 0, 130, 130);
            w.m_UnlockCollect[k - 1].gameObject.SetActive(false);
            w.NewImages[k - 1] = Img("New", b.transform, 45, 45, 40, 40, false, 0f);
        }
        w.BtnLeft = Btn("Btn_SliderLeft", t, -285, 0, 60, 120);
        w.BtnRight = Btn("Btn_SliderRight", t, 285, 0, 60, 120);
        Btn("Btn_CloseCollect", t, -260, 500, 80, 80);

        var lp = w.LockPop = Node("LockPop", t, 0, 0, 640, 1136);
        Dim(lp.transform);
        var lpp = w.LockPopPanel = Img("LockPopPanel", lp.transform, 0, 0, 480, 560, true).rectTransform;
        lpp.localScale = new Vector3(0.7f, 0.7f, 1f);
        w.TipImage = Img("TipImage", lpp, 0, 220, 200, 60);
        w.TipSprites = Sprs("CollectTip_cn", "CollectTip_en", "CollectTip_jp");
        w.LookTipText2 = Txt("LookTipText2", lpp, 0, 140, 420, 60);
        w.LookTipBtn = Btn("LookTips", lpp, 0, -120, 300, 90);
        w.LookTipText = Label(w.LookTipBtn, "LookTipText");
        w.TipBox = Img("TipBox", lpp, 0, -60, 420, 260);
        w.TipText = Txt("TipText", w.TipBox.transform, 0, 0, 400, 240);
        w.TipBox.gameObject.SetActive(false);
        Btn("Btn_LockPopClose", lpp, 210, 250, 70, 70);
        lp.SetActive(false);

        var up = w.UnLockPop = Node("UnLockPop", t, 0, 0, 640, 1136);
        Dim(up.transform);
        var upp = w.UnLockPopPanel = Img("UnLockPopPanel", up.transform, 0, 0, 480, 560, true).rectTransform;
        upp.localScale = new Vector3(0.7f, 0.7f, 1f);
        w.UnlockPopImage = Img("UnlockPopImage", upp, 0, 120, 200, 200);
        w.UnlockPopSprites = Arr(23, i => Spr("Collect" + (i + 1)));
        w.UnlockPopNumber = Txt("UnlockPopNumber", upp, 0, -20, 400, 60);
        w.UnlockPopText = Txt("UnlockPopText", upp, 0, -140, 420, 160);
        Btn("Btn_UnLockPopClose", upp, 210, 250, 70, 70);
        up.SetActive(false);
        return w.gameObject;
    }

    public static GameObject Window_Store()
    {
        var w = Window<Window_Store>("Window_Store", Depth.Mid);
        var t = w.transform;
        Dim(t);
        Img("Panel", t, 0, 0, 560, 860, true);
        w.m_Title = Txt("Title", t, 0, 370, 400, 70);
        Img("GoldIcon", t, -60, 290, 60, 60);
        w.m_Gold = Txt("Gold", t, 40, 290, 140, 60);
        w.m_InfiniteGold = Txt("InfiniteGold", t, 40, 290, 140, 60, "∞");
        w.m_InfiniteGold.enabled = false;
        w.BuyBargainObject = Img("BuyBargain", t, 0, 150, 480, 140).gameObject;
        w.m_Preferential = Txt("Preferential", w.BuyBargainObject.transform, 0, 0, 460, 120);
        w.m_Unlimited = Txt("Unlimited", Img("Unlimited", t, 0, 0, 480, 140).transform, 0, 0, 460, 120);
        // The watch-ad and rate buttons, one set per store platform (the Google set is off here).
        var tap = Node("TapPanel", t, 0, -220, 480, 200).transform;
        w.TapWatchText = Label(Btn("Btn_WatchAd", tap, -120, 0, 210, 90), "TapWatchText");
        var tl = Btn("Btn_Like", tap, 120, 0, 210, 90);
        w.TapLikeText = Label(tl, "TapLikeText");
        w.m_TapLikeGo = tl.gameObject;
        var gp = Node("GooglePanel", t, 0, -330, 480, 200);
        w.GoogleWatchText = Label(Btn("Btn_WatchAd", gp.transform, -120, 0, 210, 90), "GoogleWatchText");
        var gl = Btn("Btn_Like", gp.transform, 120, 0, 210, 90);
        w.GoogleLikeText = Label(gl, "GoogleLikeText");
        w.m_GoogleLikeGo = gl.gameObject;
        gp.SetActive(false);
        Btn("Btn_CloseWindow", t, 240, 390, 70, 70);

        var wp = w.WaitPop = Node("WaitPop", t, 0, 0, 640, 1136);
        Dim(wp.transform);
        Img("Panel", wp.transform, 0, 0, 460, 320, true);
        w.m_AdCeiling = Txt("AdCeiling", wp.transform, 0, 60, 420, 100);
        w.m_WaitText = Txt("WaitText", wp.transform, 0, -60, 300, 60);
        Closer("Btn_Close", wp, 200, 130);
        wp.SetActive(false);
        return w.gameObject;
    }

    public static GameObject Window_CW()
    {
        var w = Window<Window_CW>("Window_CW", Depth.Top);
        var t = w.transform;
        Dim(t);
        var p = Img("Panel", t, 0, 0, 500, 400, true).transform;
        w.m_CWTitleText = Txt("CWTitleText", p, 0, 140, 440, 60);
        w.m_CWContent = Txt("CWContent", p, 0, 30, 440, 160);
        var ok = w.m_CWOkGo = Node("CWOkGo", p, 0, -130, 440, 100);
        w.m_CWOKText = Label(Btn("Btn_CWYes", ok.transform, 0, 0, 200, 80), "CWOKText");
        var yn = w.m_CWYNGo = Node("CWYNGo", p, 0, -130, 440, 100);
        w.m_CWYesText = Label(Btn("Btn_CWYes", yn.transform, -110, 0, 180, 80), "CWYesText");
        w.m_CWNoText = Label(Btn("Btn_CWCancel", yn.transform, 110, 0, 180, 80), "CWNoText");
        yn.SetActive(false);
        return w.gameObject;
    }

    public static GameObject Window_Pause()
    {
        var w = Window<Window_Pause>("Window_Pause", Depth.Mid);
        var t = w.transform;
        Dim(t);
        Img("Panel", t, 0, 0, 460, 320, true);
        w.title = Txt("Title", t, 0, 60, 400, 80);
        Btn("Btn_CloseWindow", t, 0, -80, 220, 90);
        return w.gameObject;
    }

    public static GameObject Window_Bag(GameObject bagItem, GameObject floating)
    {
        var w = Window<Window_Bag>("Window_Bag", Depth.Down);
        var t = w.transform;
        // The bag lies over the mission: its root has no graphic, so touches pass through it.
        w.m_CombiInfos = new CSInfo[0];   // the missions' combinations and splits (none yet)
        w.m_SplitInfos = new CSInfo[0];
        w.m_BagItemPrefab = bagItem;
        w.m_FloatingPrefab = floating;
        w.m_CSBg = Btn("Btn_CloseBig", t, 0, 0, 640, 1136);
        w.m_CSBg.color = new Color(0f, 0f, 0f, 0.6f);
        w.m_CSBg.enabled = false;
        w.m_CSIcon = Btn("Btn_BigIconClick", t, 0, 100, 400, 400);
        w.m_CSIcon.enabled = false;
        w.BagBg = Img("BagBg", t, 0, -453, 640, 230, true).rectTransform;
        w.m_VerticalTrans = Rect("Items", w.BagBg, 0, 0, 600, 200);
        w.m_VerticalTrans.gameObject.AddComponent<BagLayout>();
        w.TipTextImage = Img("TipTextImage", t, -200, -300, 200, 50);
        w.TipTextSpries = Sprs("BagTip_cn", "BagTip_en", "BagTip_jp");
        Img("GoldIcon", t, 150, 520, 50, 50);
        w.m_Gold = Txt("Gold", t, 230, 520, 100, 50);
        w.m_InfiniteGold = Txt("InfiniteGold", t, 230, 520, 100, 50, "∞");
        w.m_InfiniteGold.enabled = false;
        w.BtnSetting = Btn("Btn_Setting", t, -260, 510, 80, 80);
        w.BtnTip = Btn("Btn_Tip", t, 260, 400, 90, 90);
        w.TipText = Label(w.BtnTip, "TipText");
        w.m_SkipGo = Btn("Btn_Skip", t, 150, 400, 90, 90).gameObject;
        w.m_SkipBg = Img("SkipBg", w.m_SkipGo.transform, 0, -55, 80, 30).gameObject;
        w.m_SkipText = Txt("SkipText", w.m_SkipBg.transform, 0, 0, 80, 30);
        w.m_SkipBg.SetActive(false);
        w.m_SkipGo.SetActive(false);

        var sb = w.SettingBG = Node("SettingBG", t, 0, 0, 640, 1136);
        var st = sb.transform;
        Dim(st);
        Img("Panel", st, 0, 0, 500, 760, true);
        Btn("Btn_CloseSetting", st, 210, 340, 70, 70);
        w.m_SettingBGText = new Text[4];
        w.m_SettingBGText[0] = Label(Btn("Btn_Shop", st, 0, 240, 300, 80));
        w.m_SettingBGText[1] = Label(Btn("Btn_Home", st, 0, 140, 300, 80));
        w.m_SettingBGText[2] = Label(Btn("Btn_Restart", st, 0, 40, 300, 80));
        w.m_SettingBGText[3] = Label(Btn("Btn_SkipMission", st, 0, -60, 300, 80));
        Btn("Btn_Language", st, 0, -160, 300, 80);
        w.m_SoundImage = Btn("Btn_Sound", st, -130, -280, 90, 90);
        w.m_SoundSprites = Sprs("Sound_on", "Sound_off");
        Btn("Btn_Like", st, 0, -280, 90, 90);
        Btn("Btn_MoreGame", st, 130, -280, 90, 90);
        sb.SetActive(false);
        return w.gameObject;
    }

    public static GameObject Window_Result()
    {
        var w = Window<Window_Result>("Window_Result", Depth.Mid);
        var t = w.transform;
        Dim(t);
        var ok = Node("Success", t, 0, 250, 400, 300);
        Img("SuccessImage", ok.transform, 0, 0, 400, 300);
        var fail = Node("Fail", t, 0, 250, 400, 300);
        Img("FailImage", fail.transform, 0, 0, 400, 300);
        w.m_FailAnim = Arr(4, i => { var a = Img("FailAnim" + i, fail.transform, 0, 0, 400, 300); a.gameObject.SetActive(false); return a; });
        w.BlackLine = Img("BlackLine", fail.transform, 0, 0, 400, 300, false, 0f);
        w.m_ResultGos = new[] { ok, fail };
        ok.SetActive(false);
        fail.SetActive(false);
        w.m_CollectImage = Btn("Btn_Collect", t, 0, 0, 200, 200);
        w.m_CollectSprites = Arr(23, i => Spr("Collect" + (i + 1)));
        w.m_CollectImage.gameObject.SetActive(false);
        w.m_ButtonText = new Text[4];
        w.m_ButtonText[0] = Label(Btn("Btn_Other", t, -160, -200, 260, 90));
        w.m_NextGo = Btn("Btn_Next", ok.transform, 160, -450, 260, 90).gameObject;
        w.m_ButtonText[1] = Label(w.m_NextGo.GetComponent<Image>());
        w.m_NextGo.SetActive(false);
        w.m_ButtonText[2] = Label(Btn("Btn_Tip", t, -160, -320, 260, 90));
        w.m_ButtonText[3] = Label(Btn("Btn_Restart", t, 160, -320, 260, 90));
        Btn("Btn_Like", t, -100, -460, 90, 90);
        Btn("Btn_MoreGame", t, 100, -460, 90, 90);

        var pass = w.PassLevelPanel = Node("PassLevelPanel", t, 0, 0, 640, 1136);
        Img("Bg", pass.transform, 0, 0, 640, 1136, true);
        w.MoreGameImage = Img("MoreGameImage", pass.transform, 0, 150, 400, 300);
        w.MoreGameSprites = Sprs("PassAll_global", "PassAll_cn");
        w.BackButton = Btn("Btn_Other", pass.transform, -250, 500, 80, 80).rectTransform;
        w.BtnTapTap = Btn("Btn_Taptap", pass.transform, -120, -300, 200, 80).gameObject;
        Btn("Btn_Weibo", pass.transform, 120, -300, 200, 80);
        pass.SetActive(false);

        var more = w.MoreGamePanel = Node("MoreGamePanel", t, 0, 0, 640, 1136);
        Dim(more.transform);
        for (int i = 1; i <= 3; i++) Btn("Btn_OtherGame" + i, more.transform, 0, 300 - i * 150, 420, 110);
        Closer("Btn_Close", more, 250, 400);
        more.SetActive(false);
        return w.gameObject;
    }

    public static GameObject Window_AlreadyBuyTip()
    {
        var w = Window<Window_AlreadyBuyTip>("Window_AlreadyBuyTip", Depth.Mid);
        var t = w.transform;
        Dim(t);
        // Awake finds these three panels by name, as direct children.
        var tp = Node("TipsPanel", t, 0, 0, 560, 760).transform;
        Img("Panel", tp, 0, 0, 560, 760, true);
        w.m_titleText = Txt("TitleText", tp, 0, 320, 460, 60);
        w.m_TipImage = Node("TipImage", tp, 0, 60, 480, 400, typeof(Image), typeof(AspectRatioFitter)).GetComponent<Image>();
        w.m_TipImage.raycastTarget = false;
        w.m_MaskImage = Img("MaskImage", tp, 0, 60, 480, 400, false, 0f);
        w.m_BtnPreImage = Btn("OnBtnPreTouch", tp, -245, 60, 60, 100);
        w.m_BtnNextImage = Btn("OnBtnNextTouch", tp, 245, 60, 60, 100);
        w.m_videoImage = Img("VideoImage", tp, 245, 140, 50, 50);
        w.BtnShopNextPanel = Btn("Btn_Shop", tp, -140, -280, 220, 80).gameObject;
        w.m_TipPanelSkip = Label(Btn("Btn_SkipMission", tp, 140, -280, 220, 80), "TipPanelSkip");
        Btn("Btn_CloseWindow", tp, 245, 340, 60, 60);

        var fp = Node("FirstBuyPanel", t, 0, 0, 560, 600).transform;
        Img("Panel", fp, 0, 0, 560, 600, true);
        w.m_firstBuyText = Txt("FirstBuyText", fp, 0, 150, 480, 200);
        w.firstBuyPanelYes = Label(Btn("OnClickYesButton", fp, -120, -40, 200, 80), "FirstBuyPanelYes");
        w.firstBuyPanelNo = Label(Btn("OnClickNoButton", fp, 120, -40, 200, 80), "FirstBuyPanelNo");
        var shop = Btn("Btn_Shop", fp, -120, -170, 200, 80);
        w.BtnShopFirstPanel = shop.gameObject;
        w.m_firstBuyGetTip = Label(shop, "FirstBuyGetTip");
        w.m_firstBuySkip = Label(Btn("Btn_SkipMission", fp, 120, -170, 200, 80), "FirstBuySkip");

        var np = Node("NoBuyPanel", t, 0, 0, 500, 400).transform;
        Img("Panel", np, 0, 0, 500, 400, true);
        w.NoBuyPanelYes = Label(Btn("Btn_FirstPanelClose", np, 0, -110, 200, 80), "NoBuyPanelYes");
        return w.gameObject;
    }

    // The dark cover over a mission during its intro card.
    public static GameObject MissionMask()
    {
        var go = Build.Prefab("MissionMask", typeof(Image));
        ((RectTransform)go.transform).sizeDelta = new Vector2(640, 1136);
        var i = go.GetComponent<Image>();
        i.color = new Color(0f, 0f, 0f, 0.6f);
        i.raycastTarget = false;
        return go;
    }

    // The intro card: child 1 and child 2 are the Texts MissionBase fills.
    public static GameObject TipCard()
    {
        var go = Build.Prefab("TipCard");
        ((RectTransform)go.transform).sizeDelta = new Vector2(500, 300);
        Img("Card", go.transform, 0, 0, 500, 300);
        Txt("UpText", go.transform, 0, 50, 460, 80);
        Txt("DownText", go.transform, 0, -60, 460, 80);
        return go;
    }

    // One bag slot: a touch area (m_Trigger) under the item's icon (with its selection Outline).
    public static GameObject BagItem()
    {
        var go = Build.Prefab("BagItem", typeof(BagItem));
        ((RectTransform)go.transform).sizeDelta = new Vector2(100, 100);
        var b = go.GetComponent<BagItem>();
        b.m_Trigger = Btn("Trigger", go.transform, 0, 0, 100, 100);
        b.m_Icon = Node("Icon", go.transform, 0, 0, 80, 80, typeof(Image), typeof(Outline)).GetComponent<Image>();
        b.m_Icon.raycastTarget = false;
        b.m_Icon.GetComponent<Outline>().enabled = false;
        return go;
    }

    // The icon that flies from the touch to the bag when an item is picked up.
    public static GameObject Floating()
    {
        var go = Build.Prefab("Floating", typeof(Image));
        ((RectTransform)go.transform).sizeDelta = new Vector2(80, 80);
        go.GetComponent<Image>().raycastTarget = false;
        return go;
    }
}
