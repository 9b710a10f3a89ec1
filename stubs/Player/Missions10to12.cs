/* Part of the player stand-in: the prefabs of missions 10-12 (the cream gun). A man sits above a cream
   gun; holding the gun (MPointClick, index 0) charges the shot (Mission10: a bar fills in 1 s;
   Mission11/12: a marker runs to and fro over a bar, 0 in its middle), releasing it fires the cream
   at his clothes (too early), mouth or face (too late); held too long, the gun explodes. In Mission12
   his mouth must be open too: a touch (index 1) opens it for as long as its frame animation plays
   (1.25 s), whose end event closes it (MouthPlayEnd). */
using UnityEngine;
using UnityEngine.UI;
using static Prefabs;

public static partial class Missions
{
    public static GameObject Mission10()
    {
        var m = CreamGun<Mission10>("Mission10");
        m.MoveItem = Img("MoveItem", m.transform, 0, 330, 500, 40);
        m.MoveItem.fillAmount = 0f;
        return m.gameObject;
    }

    public static GameObject Mission11()
    {
        var m = CreamGun<Mission11>("Mission11");
        m.MoveItem = CreamMarker(m);
        return m.gameObject;
    }

    public static GameObject Mission12()
    {
        var m = CreamGun<Mission12>("Mission12");
        m.MoveItem = CreamMarker(m);
        m.Mouth.sprite = m.MouthClosed = Spr("Mouth_Closed");
        m.Mouth.raycastTarget = true;
        var click = m.Mouth.gameObject.AddComponent<MPointClick>();
        click.Miss = m;
        click.Index = 1;
        var anim = m.MouthAnim = m.Mouth.gameObject.AddComponent<PlayFrameBySprites>();
        anim.m_SpriteList = Sprs("Mouth_Open0", "Mouth_Open1", "Mouth_Open2");
        anim.m_FrameTime = 0.25f;
        anim.m_PlayType = PlayFrameType.PingPong;
        anim.m_EndType = PlayFrameEndType.Event;
        anim.m_EndEvent = new EventTrigger();
        anim.m_EndEvent.AddPersistentListener(m, "MouthPlayEnd");
        return m.gameObject;
    }

    // The man, his eyes and mouth, the creams (hidden where they land: clothes y -160, mouth 20, face
    // 150), the gun with the cream it fires and its explosion. The three classes name these fields
    // alike, so they are set by name.
    static T CreamGun<T>(string name) where T : MissionBase
    {
        var go = Build.Prefab(name, typeof(T));
        var t = (RectTransform)go.transform;
        t.sizeDelta = new Vector2(640, 1136);
        var m = go.GetComponent<T>();
        var man = Img("Man", t, 0, 40, 400, 520);
        man.sprite = Spr("Man");
        m.Set("Man", man).Set("ManSprites", Sprs("Man_ClothesCream", "Man_Full", "Man_FaceCream"));
        m.Set("Eye", Img("Eye", t, 0, 170, 200, 60));
        m.Set("Mouth", Img("Mouth", t, 0, 20, 120, 60));
        m.Set("MouthCream", Img("MouthCream", t, 0, 20, 120, 60, false, 0f));
        var chew = Img("Chew", t, 0, 20, 120, 60, false, 0f).gameObject.AddComponent<PlayFrameBySprites>();
        chew.m_SpriteList = Sprs("Chew0", "Chew1");
        chew.m_FrameTime = 0.15f;
        chew.m_Loop = 3;
        m.Set("Chew", chew);
        m.Set("FaceCream", Img("FaceCream", t, 0, 150, 260, 160, false, 0f));
        m.Set("ClothesCream", Img("ClothesCream", t, 0, -160, 220, 120, false, 0f));
        m.Set("Scared", Img("Scared", t, 150, 220, 80, 80, false, 0f));
        var gun = Img("Gun", t, 0, -260, 140, 160, true);
        gun.sprite = Spr("Gun");
        gun.gameObject.AddComponent<MPointClick>().Miss = m;
        m.Set("Gun", gun).Set("GunSprites", Sprs("Gun_Exploded"));
        m.Set("FlyCream", Img("FlyCream", t, 0, -180, 60, 60));
        var boom = Img("Explosion", t, 0, -260, 320, 320).gameObject;
        boom.SetActive(false);
        m.Set("Explosion", boom);
        return m;
    }

    // The bar and its marker, which the hold sets running from the bar's right end (315) to its left
    // (-315) and back.
    static Image CreamMarker(MissionBase m)
    {
        var bar = Img("Bar", m.transform, 0, 330, 640, 40);
        return Img("MoveItem", bar.transform, 315, 0, 20, 70);
    }
}
