/* Part of the player stand-in: the prefabs of missions 19-21 (sneak past the girl). The girl sits at the
   far end of the room (top), her back to the boy, who starts at the bottom (-35, -230); holding the floor
   (MPointClick over the whole room) walks him up to her at (-35, 215), shrinking to 0.7, in 5 s of walking.
   After 3 s she turns round (1.5 s) and looks for 1 s (GirlFound), and so on every 5.5 s. In Mission19
   a first-time guide (Finger: a finger, its hint and a press ripple) shows where to hold. In Mission21
   mice jump at the room's edge for 1 s and then run across one of three rows (y -155, -15, 85 while
   running: where his feet are after 1.75, 3.25 and 4.3 s of walking); his feet (tag "Gamer") trip on them. */
using UnityEngine;
using UnityEngine.UI;
using static Prefabs;

public static partial class Missions
{
    public static GameObject Mission19()
    {
        var m = Sneak<Mission19>("Mission19", out _);
        var t = m.transform;
        m.Finger = new[] { Img("Finger", t, 30, -30, 80, 80, false, 0f), Img("FingerHint", t, 0, 90, 300, 60, false, 0f),
            Img("FingerRipple", t, 0, 0, 120, 120, false, 0f) };
        m.Finger[2].rectTransform.localScale = new Vector3(0.5f, 0.5f, 1f);
        return m.gameObject;
    }

    public static GameObject Mission20()
    {
        var m = Sneak<Mission20>("Mission20", out _);
        m.GirlHead = Img("GirlHead", m.Girl.transform, 0, 70, 100, 100).rectTransform;
        return m.gameObject;
    }

    public static GameObject Mission21()
    {
        var m = Sneak<Mission21>("Mission21", out Transform boy);
        var t = m.transform;
        m.GirlHead = Img("GirlHead", m.Girl.transform, 0, 70, 100, 100).rectTransform;
        m.GirlAnim.m_SpriteList = m.GirlNormal = Sprs("Girl_Sit0", "Girl_Sit1");
        m.GirlRotate = Sprs("Girl_Turn0", "Girl_Turn1", "Girl_Turn2");
        // Knocked over the way the mouse runs: to the left (0, a mouse from the right) or right (1).
        m.BoyFall = Arr(2, i => { var f = Img(i == 0 ? "BoyFallLeft" : "BoyFallRight", boy, 0, -40, 200, 120).gameObject; f.SetActive(false); return f; });
        var feet = Node("Feet", boy, 0, -90, 100, 20, typeof(Collider2D));
        feet.tag = "Gamer";
        feet.GetComponent<Collider2D>().isTrigger = true;
        float[] rows = { -165, -25, 75 };   // they run 10 higher, where their jump ends
        m.MouseLeft = Arr(3, i => Mouse("MouseLeft" + i, t, -290, rows[i], m));
        m.MouseRight = Arr(3, i => Mouse("MouseRight" + i, t, 290, rows[i], m));
        return m.gameObject;
    }

    // A hidden mouse at the room's edge, its trigger collider failing the mission on the boy's feet.
    static Image Mouse(string name, Transform t, float x, float y, MissionBase m)
    {
        var mouse = Img(name, t, x, y, 60, 30, false, 0f);
        mouse.gameObject.AddComponent<Collider2D>().isTrigger = true;
        mouse.gameObject.AddComponent<MouseCollider>().Miss = m;
        return mouse;
    }

    // The room to hold, the girl (turning when her animation plays; found, surprised) and the walking boy
    // (caught: jumping). The three classes name these fields alike, so they are set by name.
    static T Sneak<T>(string name, out Transform boyT) where T : MissionBase
    {
        var go = Build.Prefab(name, typeof(T));
        var t = (RectTransform)go.transform;
        t.sizeDelta = new Vector2(640, 1136);
        var m = go.GetComponent<T>();
        var floor = Img("Floor", t, 0, 0, 640, 1136, true);
        floor.sprite = Spr("Room");
        floor.gameObject.AddComponent<MPointClick>().Miss = m;

        var girl = Img("Girl", t, -35, 340, 180, 220);
        girl.sprite = Spr("Girl_Sit0");
        var girlAnim = girl.gameObject.AddComponent<PlayFrameBySprites>();
        girlAnim.m_SpriteList = Sprs("Girl_Turn0", "Girl_Turn1", "Girl_Turn2");
        girlAnim.m_FrameTime = 0.5f;
        girlAnim.m_Loop = -1;
        m.Set("Girl", girl).Set("GirlAnim", girlAnim);
        m.Set("GirlFound", Hidden(Img("GirlFound", t, -35, 340, 180, 220))).Set("GirlSurprised", Hidden(Img("GirlSurprised", t, -35, 340, 180, 220)));

        var boy = Img("Boy", t, -35, -230, 120, 200);
        boyT = boy.transform;
        var boyAnim = boy.gameObject.AddComponent<PlayFrameBySprites>();
        boyAnim.m_SpriteList = Sprs("Boy_Walk0", "Boy_Walk1", "Boy_Walk2", "Boy_Walk3");
        boyAnim.m_FrameTime = 0.25f;
        boyAnim.m_Loop = -1;
        var stand = Sprs("Boy_Stand");
        boy.sprite = stand[0];
        m.Set("BoySprites", stand).Set("Boy", boy).Set("BoyAnim", boyAnim).Set("BoyJump", Hidden(Img("BoyJump", boyT, 0, 30, 160, 240)));
        return m;
    }

    static Image Hidden(Image i) { i.gameObject.SetActive(false); return i; }
}
