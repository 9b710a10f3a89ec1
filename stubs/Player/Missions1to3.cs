/* Part of the player stand-in: the prefabs of missions 1-3 (the sleepy doctor). He lies in bed under
   the quilt; his eyes are touch areas over the half-open and open eye images; the mouth, the nose
   bubble and (in mission 1) the quilt are buttons wired as in the editor. In missions 2 and 3 the
   quilt is dragged (down past y -480 wins mission 2 and fails mission 3) and the eyes take presses
   (MPointClick), both at once to win mission 3. */
using UnityEngine;
using UnityEngine.UI;
using static Prefabs;

public static partial class Missions
{
    public static GameObject Mission1()
    {
        var m = Doctor<Mission1>("Mission1", out Image quilt, out Image[] eyes);
        var t = m.transform;
        Wire(quilt, m, "PlayQuilt");
        m.Quilt = Frames(quilt, "Quilt", "QuiltShake");
        for (int i = 0; i < 2; i++) Wire(eyes[i], m, "Btn_EyesOpen", i);
        m.Finger = Img("Finger", t, -60, 220, 80, 80, false, 0f);
        return m.gameObject;
    }

    public static GameObject Mission2()
    {
        var m = Doctor<Mission2>("Mission2", out Image quilt, out Image[] eyes);
        m.DragItem = quilt.rectTransform;
        m.Quilt = Frames(quilt, "Quilt", "QuiltShake");
        quilt.gameObject.AddComponent<M2Drag>().Miss = m;
        QuiltDrag(quilt);
        EyePresses(m, eyes);
        return m.gameObject;
    }

    public static GameObject Mission3()
    {
        var m = Doctor<Mission3>("Mission3", out Image quilt, out Image[] eyes);
        var t = m.transform;
        m.DragItem = quilt.rectTransform;
        m.Quilt = Frames(quilt, "Quilt", "QuiltShake");
        quilt.gameObject.AddComponent<M3Drag>().Miss = m;
        QuiltDrag(quilt);
        EyePresses(m, eyes);

        // He sits up and pulls the quilt back (the "Quilt" failure).
        var up = Img("PutUp0", t, 0, 0, 600, 1000).gameObject;
        m.Body = Img("Body", up.transform, 0, 100, 500, 700);
        m.Body.sprite = Spr("Body_PullQuilt");
        m.BodySprites = Sprs("Body_SitUp", "Body_Shout");
        m.BodyMouse = new[] { Img("BodyMouse0", m.Body.transform, 0, 180, 100, 50), Img("BodyMouse1", m.Body.transform, 0, 150, 100, 50) };
        m.HandsSprites = Sprs("Hands_Raise", "Hands_Shake");
        m.Hands = Img("Hands", up.transform, 0, 300, 400, 200, false, 0f);
        m.Hands.sprite = m.HandsSprites[0];
        var up1 = Img("PutUp1", t, 0, 50, 600, 900).gameObject;
        up1.GetComponent<Image>().sprite = Spr("PullingQuilt");
        m.PutUp = new[] { up, up1 };
        up.SetActive(false);
        up1.SetActive(false);
        return m.gameObject;
    }

    // What the three share: the body, the quilt, the mouth (button PlayFace), the eyes, the nose bubble.
    static T Doctor<T>(string name, out Image quilt, out Image[] eyes) where T : MissionBase
    {
        var go = Build.Prefab(name, typeof(T));
        var t = (RectTransform)go.transform;
        t.sizeDelta = new Vector2(640, 1136);
        var m = go.GetComponent<T>();

        var body = Img("ManBody", t, 0, 0, 600, 1000);
        m.Set("ManBody", Frames(body, "ManBody", "ManNod", "ManSleep"));
        quilt = Img("Quilt", t, 0, -200, 560, 300, true);
        var mouth = Img("Mouth", t, 0, 120, 140, 60, true);
        Wire(mouth, m, "PlayFace");
        m.Set("Mouth", Frames(mouth, "Mouth", "MouthOpen"));

        eyes = new Image[2];
        var half = new Image[2];
        var open = new Image[2];
        for (int i = 0; i < 2; i++)
        {
            eyes[i] = Img(i == 0 ? "EyeLeft" : "EyeRight", t, i == 0 ? -100 : 100, 260, 120, 80, true, 0f);
            half[i] = Img("HalfEye", eyes[i].transform, 0, 0, 120, 80, false, 0f);
            open[i] = Img("Eye", eyes[i].transform, 0, 0, 120, 80, false, 0f);
        }
        m.Set("HalfEyes", half);
        m.Set("Eyes", open);

        var nose = Img("Nose", t, 0, 195, 80, 80).gameObject;
        var noseBreak = Img("NoseBreak", t, 0, 195, 110, 110).gameObject;
        var btnNose = Img("Btn_NoseBreak", t, 0, 195, 80, 80, true, 0f);
        Wire(btnNose, m, "Btn_NoseBreak");
        m.Set("Nose", nose);
        m.Set("NoseBreak", noseBreak);
        m.Set("BtnNose", btnNose.gameObject);
        nose.SetActive(false);
        noseBreak.SetActive(false);
        btnNose.gameObject.SetActive(false);
        return m;
    }

    // A frame animation on the image, which shows its first frame; Forward for three frames (he falls
    // asleep and stays so), there and back for two (a twitch).
    static PlayFrameBySprites Frames(Image img, params string[] sprites)
    {
        var p = img.gameObject.AddComponent<PlayFrameBySprites>();
        p.m_SpriteList = Sprs(sprites);
        p.m_PlayType = sprites.Length == 2 ? PlayFrameType.PingPong : PlayFrameType.Forward;
        img.sprite = p.m_SpriteList[0];
        return p;
    }

    // A button whose onClick calls the mission's method, as wired in the editor.
    static void Wire(Image img, MissionBase m, string method, object arg = null)
    {
        img.raycastTarget = true;
        img.gameObject.AddComponent<Button>().onClick.AddPersistentListener(m, method, arg);
    }

    // The quilt moves only downwards, from its place at y -200 to y -520.
    static void QuiltDrag(Image quilt)
    {
        var d = quilt.GetComponent<DragBase>();
        d.m_Min = new Vector2(0, -520);
        d.m_Max = new Vector2(0, -200);
    }

    static void EyePresses(MissionBase m, Image[] eyes)
    {
        for (int i = 0; i < 2; i++)
        {
            var p = eyes[i].gameObject.AddComponent<MPointClick>();
            p.Miss = m;
            p.Index = i;
        }
    }
}
