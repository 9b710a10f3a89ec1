/* Part of the player stand-in: the prefabs of missions 22-24 (mom's directions). Mom (left) shows a
   sequence of directions, each a pose (Mom_Up, Mom_Down, Mom_Left, Mom_Right) and then her stand; the
   man (right) repeats what the player presses. Mission22: 4 directions, one round (Need0 above them turns
   to a tick or a cross). Mission23/24: 6 directions, two rounds (Need0, Need1), a light over the man that
   blinks while it is his turn and a countdown (FailTime). Mission22/23 have four arrow buttons below them
   (Btn_Up/Down/Left/Right, wired to Btn_Direction 0..3 as in the editor); Mission24 has four arrows in a
   row (BtnDirect0..3, pointing up) that the mission itself shuffles, turns and wires. */
using UnityEngine;
using UnityEngine.UI;
using static Prefabs;

public static partial class Missions
{
    public static GameObject Mission22()
    {
        var m = Directions<Mission22>("Mission22", 1);
        Arrows(m);
        return m.gameObject;
    }

    public static GameObject Mission23()
    {
        var m = Directions<Mission23>("Mission23", 2);
        Turn(m);
        Arrows(m);
        return m.gameObject;
    }

    public static GameObject Mission24()
    {
        var m = Directions<Mission24>("Mission24", 2);
        Turn(m);
        m.m_BtnDirect = Arr(4, i => { var b = Btn("BtnDirect" + i, m.transform, -225 + 150 * i, -230, 120, 120); b.sprite = Spr("Arrow"); return b; });
        return m.gameObject;
    }

    // The four arrow buttons (up, down, left, right: Btn_Direction 0..3), above the bag.
    static void Arrows(MissionBase m)
    {
        string[] names = { "Btn_Up", "Btn_Down", "Btn_Left", "Btn_Right" };
        float[] x = { 0, 0, -140, 140 }, y = { -130, -270, -200, -200 };
        for (int i = 0; i < 4; i++)
        {
            var b = Btn(names[i], m.transform, x[i], y[i], 110, 110);
            b.sprite = Spr("Arrow" + names[i].Substring(4));
            b.GetComponent<Button>().onClick.AddPersistentListener(m, "Btn_Direction", i);
        }
    }

    // The man's turn: a light over him (blinking while he is to repeat) and the seconds left.
    static void Turn(MissionBase m)
    {
        var light = Img("Light", m.transform, 150, 280, 120, 60);
        light.sprite = Spr("Light");
        m.Set("Light", light).Set("FailTime", Txt("FailTime", m.transform, 0, 280, 80, 60));
    }

    // The room, mom and the man with their poses, and the rounds' marks (a need, then a tick or a cross).
    static T Directions<T>(string name, int rounds) where T : MissionBase
    {
        var go = Build.Prefab(name, typeof(T));
        var t = (RectTransform)go.transform;
        t.sizeDelta = new Vector2(640, 1136);
        var m = go.GetComponent<T>();
        Img("Room", t, 0, 0, 640, 1136).sprite = Spr("Room");
        m.Set("Need", Arr(rounds, i => { var n = Img("Need" + i, t, rounds == 1 ? 0 : -60 + 120 * i, 420, 80, 80); n.sprite = Spr("Need"); return n; }));
        m.Set("YesOrNo", Arr(rounds, i => Img("YesOrNo" + i, t, rounds == 1 ? 0 : -60 + 120 * i, 420, 80, 80, false, 0f)));
        m.Set("YesOrNoSprite", Sprs("Yes", "No"));
        foreach (var who in new[] { "Mom", "Man" })
        {
            float x = who == "Mom" ? -150 : 150;
            var stand = Spr(who + "_Stand");
            var img = Img(who, t, x, 120, 200, 100);
            img.sprite = stand;
            var end = Img(who == "Mom" ? "MomFail" : "KneelDownMan", t, x, 120, 200, 100);
            end.sprite = Spr(who == "Mom" ? "Mom_Angry" : "Man_Kneel");
            end.gameObject.SetActive(false);
            m.Set(who, img).Set(who + "Stand", stand).Set(who == "Mom" ? "MomFail" : "KneelDownMan", end);
            foreach (var d in new[] { "Up", "Down", "Left", "Right" })
                m.Set(who + d, new[] { Spr(who + "_" + d), stand });
        }
        return m;
    }
}
