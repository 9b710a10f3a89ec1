/* Part of the player stand-in: the prefabs of missions 16-18 (mom's shopping). Mom, top left, shows in
   her bubble what she needs; the man walks up and down beside the shelves (one column of 8 in Mission16,
   three of 8 in Mission17/18, where he stands at x -130, 75, 260), one slot every 0.7 s. A touch on the
   shop (the background, wired to ClickItem as in the editor) takes the item where he stands. */
using UnityEngine;
using UnityEngine.UI;
using static Prefabs;

public static partial class Missions
{
    // Slot k of a shelf: y 240 - 75 k, above the bag (top at y -338).
    static float ShopSlotY(int k) => 240 - 75 * k;

    public static GameObject Mission16()
    {
        var m = MomShop<Mission16>("Mission16", 1);
        m.Items = Arr(8, k => Img("Item" + k, m.transform, -40, ShopSlotY(k), 70, 70));
        m.ItemSprite = Arr(8, i => Spr("Goods" + i));
        m.Man = ShopMan(m.transform, 40);
        return m.gameObject;
    }

    public static GameObject Mission17() => MomShelves<Mission17>("Mission17");
    public static GameObject Mission18() => MomShelves<Mission18>("Mission18");

    // Mission17 and Mission18 name the same fields: three shelves, a countdown, three needs.
    static GameObject MomShelves<T>(string name) where T : MissionBase
    {
        var m = MomShop<T>(name, 3);
        var t = m.transform;
        float[] x = { -200, 5, 190 };
        m.Set("ItemGroup", Arr(24, i => Img("Item" + i, t, x[i / 8], ShopSlotY(i % 8), 70, 70)));
        m.Set("ItemSprite", Arr(24, i => Spr("Goods" + i)));
        m.Set("Man", ShopMan(t, -130));
        m.Set("Countdown", Txt("Countdown", t, -60, 520, 160, 50)).Set("FailTime", Txt("FailTime", t, 60, 520, 60, 50));
        return m.gameObject;
    }

    // The shop that takes the touch, mom with her bubble of needs, the tick and the cross.
    static T MomShop<T>(string name, int needs) where T : MissionBase
    {
        var go = Build.Prefab(name, typeof(T));
        var t = (RectTransform)go.transform;
        t.sizeDelta = new Vector2(640, 1136);
        var m = go.GetComponent<T>();
        var bg = Img("Shop", t, 0, 0, 640, 1136, true);
        bg.sprite = Spr("Shop");
        bg.gameObject.AddComponent<Button>().onClick.AddPersistentListener(m, "ClickItem");

        var mom = Img("Mom", t, -200, 360, 140, 140);
        var anim = mom.gameObject.AddComponent<PlayFrameBySprites>();
        anim.m_SpriteList = Sprs("Mom_Angry0", "Mom_Angry1");
        anim.m_PlayType = PlayFrameType.PingPong;
        anim.m_FrameTime = 0.2f;
        anim.m_Loop = 3;
        mom.sprite = Spr("Mom");
        var bubble = Img("Bubble", t, -20, 360, 220, 90);
        bubble.sprite = Spr("Bubble");
        m.Set("Mom", anim).Set("MomNeed", Arr(needs, i => Img("MomNeed" + i, bubble.transform, needs == 1 ? 0 : -70 + 70 * i, 0, 60, 60)));
        m.Set("YesOrNo", Sprs("Yes", "No")).Set("ManSprite", Sprs("Man_Up0", "Man_Up1", "Man_Down0", "Man_Down1"));
        return m;
    }

    // The man at slot 0 of the first shelf; he walks up (sprites 0, 1) and down (2, 3).
    static RectTransform ShopMan(Transform t, float x)
    {
        var man = Img("Man", t, x, ShopSlotY(0), 80, 80);
        man.sprite = Spr("Man_Up0");
        return man.rectTransform;
    }
}
