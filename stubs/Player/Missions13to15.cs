/* Part of the player stand-in: the prefabs of missions 13-15 (the zombies). A man (tag "Gamer", facing
   left at scale 1) stands at x 0 between two zombies at x -260 (Zombie0) and 260 (Zombie1), all 120
   wide, so that they touch (their colliders meet) when two centres come within 120. Every 2 s the
   zombies walk 60 together; a key walks the man 60 in 1 s the way he faces, or turns him round. He
   wins past x 355. Below them, above the bag, Mission13/14 have two buttons (Btn_KeyDown 0: left,
   1: right); Mission15 has two touch keys (MPointClick, Index 0: left, 1: right). */
using UnityEngine;
using UnityEngine.UI;
using static Prefabs;

public static partial class Missions
{
    public const float ZombieX = 260, ZombieWidth = 120;

    public static GameObject Mission13() => Zombies("Mission13", typeof(Mission13), false);
    public static GameObject Mission14() => Zombies("Mission14", typeof(Mission14), false);
    public static GameObject Mission15() => Zombies("Mission15", typeof(Mission15), true);

    // The three classes name the same fields, so they are set by name.
    static GameObject Zombies(string name, System.Type type, bool touchKeys)
    {
        var go = Build.Prefab(name, type);
        var t = (RectTransform)go.transform;
        t.sizeDelta = new Vector2(640, 1136);
        var m = (MissionBase)go.GetComponent(type);
        Img("Bg", t, 0, 0, 640, 1136);

        var man = Node("Man", t, 0, 40, ZombieWidth, 260, typeof(Collider2D));
        man.tag = "Gamer";
        man.GetComponent<Collider2D>().isTrigger = true;
        var body = Img("ManBody", man.transform, 0, 0, ZombieWidth, 260);
        m.Set("Man", man.transform).Set("ManImage", new[] { body }).Set("ManAnim", Walk(body, "Man_Walk"));
        m.Set("FailMan", Arr(2, i => { var f = Img(i == 0 ? "FailFront" : "FailBehind", man.transform, 0, 0, 240, 260).gameObject; f.SetActive(false); return f; }));

        var zombies = Arr(2, i =>
        {
            var z = Node("Zombie" + i, t, i == 0 ? -ZombieX : ZombieX, 40, ZombieWidth, 260, typeof(Collider2D), typeof(MonsterCollider));
            z.GetComponent<Collider2D>().isTrigger = true;
            z.GetComponent<MonsterCollider>().Set("Miss", m).Set("index", i + 1);
            return (RectTransform)z.transform;
        });
        m.Set("Zombie", zombies).Set("ZombieBody", Arr(2, i => Img("Body", zombies[i], 0, 30, ZombieWidth, 200)));
        var legs = Arr(2, i => Img("Leg", zombies[i], 0, -100, ZombieWidth, 60));
        m.Set("ZombieLeg", legs).Set("ZombieAnim", Arr(2, i => Walk(legs[i], "Zombie_Walk")));

        for (int i = 0; i < 2; i++)
        {
            if (!touchKeys)
            {
                Btn("Btn_KeyDown" + i, t, i == 0 ? -180 : 180, -230, 160, 140);
                continue;
            }
            var key = Img("Key" + i, t, i == 0 ? -180 : 180, -230, 160, 140, true).gameObject.AddComponent<MPointClick>();
            key.Miss = m;
            key.Index = i;
        }
        return go;
    }

    // One walk (four frames in 1 s) on the image, played once per step.
    static PlayFrameBySprites Walk(Image image, string name)
    {
        var anim = image.gameObject.AddComponent<PlayFrameBySprites>();
        anim.m_SpriteList = Sprs(name + "0", name + "1", name + "2", name + "3");
        image.sprite = anim.m_SpriteList[0];
        anim.m_FrameTime = 0.25f;
        return anim;
    }
}
