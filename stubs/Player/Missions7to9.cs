/* Part of the player stand-in: the prefabs of missions 7-9 (find the dog). Seven dogs sit in slots
   where a tilt to the spotlight's limits takes it from the centre (slot i at DogSlots[i]); the
   spotlight (MoveAperture, a dark full-screen image) carries the circle image and the trigger
   collider that meets the dogs' colliders. The dog to find is shown at the bottom, over the dark. */
using UnityEngine;
using UnityEngine.UI;
using static Prefabs;

public static partial class Missions
{
    // The dogs' places; the spotlight moves within (-200,-200)..(200,280), clear of the bag's buttons.
    public static readonly Vector2[] DogSlots =
    {
        new Vector2(-200, 280), new Vector2(0, 280), new Vector2(200, 280),
        new Vector2(-200, 0), new Vector2(200, 0), new Vector2(-200, -200), new Vector2(200, -200),
    };

    public static GameObject Mission7() => DogMission<Mission7, DogColider7>("Mission7");
    public static GameObject Mission8() => DogMission<Mission8, DogColider8>("Mission8");
    public static GameObject Mission9() => DogMission<Mission9, DogColider>("Mission9");

    // The three share one layout and name the same fields.
    static GameObject DogMission<TMission, TDog>(string name) where TMission : MissionBase where TDog : MonoBehaviour
    {
        var go = Build.Prefab(name, typeof(TMission));
        var t = (RectTransform)go.transform;
        t.sizeDelta = new Vector2(640, 1136);
        var m = go.GetComponent<TMission>();

        var dogs = Arr(7, i =>
        {
            var d = Node("DogImage" + i, t, DogSlots[i].x, DogSlots[i].y, 130, 130, typeof(Image), typeof(Collider2D), typeof(TDog));
            d.GetComponent<Image>().raycastTarget = false;
            d.GetComponent<TDog>().Set("Miss", m).Set("index", i);
            return d.GetComponent<Image>();
        });

        // The spotlight: the dark cover with its hole at the circle image, which follows the tilt.
        var ap = Img("Aperture", t, 0, 0, 640, 1136).gameObject;
        var aperture = ap.AddComponent<MoveAperture>();
        var ci = Img("CircleImage", ap.transform, 0, 0, 180, 180, false, 0f);
        ci.gameObject.AddComponent<Collider2D>().isTrigger = true;
        aperture.m_FingerTrans = ci.rectTransform;
        aperture.m_Min = new Vector2(-200, -200);
        aperture.m_Max = new Vector2(200, 280);
        var sprites = Sprs("Circle", "CircleRight", "CircleWrong");
        ci.sprite = sprites[0];

        m.Set("DogImages", dogs).Set("Circle", aperture).Set("CircleImage", ci).Set("CircleSprites", sprites);
        m.Set("FoundImage", Img("FoundImage", t, 0, -275, 100, 100));
        if (typeof(TMission) == typeof(Mission9))
            m.Set("DogShadowSprites", Arr(7, i => Spr("DogShadow" + i))).Set("DogSprites", Arr(7, i => Spr("Dog" + i)));
        else   // types 0..5, and type 6 (the mother dog) in three looks
            m.Set("DogSprites", Sprs("Dog0", "Dog1", "Dog2", "Dog3", "Dog4", "Dog5", "Dog6a", "Dog6b", "Dog6c"));
        m.Set("Countdown", Txt("Countdown", t, -60, 460, 160, 60)).Set("FailTime", Txt("FailTime", t, 60, 460, 80, 60));
        if (typeof(TMission) == typeof(Mission7))   // the first-time tilt hint
            m.Set("Rotate", Img("Rotate", t, 0, 150, 200, 200, false, 0f));
        return go;
    }
}
