/* Part of the player stand-in: the prefabs of missions 4-6 (the paper). A long strip of toilet paper
   hangs from the roll (the "Paper" holder, at y 300, where the player takes hold of it); it is pulled
   down only, swipe after swipe, from y 1900 to at most y -2000, where its last sheet comes out of the
   roll. In missions 5 and 6 a mosquito lands on the paper after the first pull (a button: swatting it
   there fails); in mission 5 a shake sends it away, in mission 6 a shake makes it fly a three-second
   path, during which it can be swatted. */
using System.Collections.Generic;
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;
using static Prefabs;

public static partial class Missions
{
    public static GameObject Mission4()
    {
        var m = PaperMission<Mission4>("Mission4", "DragItem", out Image paper);
        m.DragItem = paper.rectTransform;
        paper.gameObject.AddComponent<M4Drag>().Miss = m;
        PaperLimits(paper);
        // The first-time guide: a finger sliding down the paper, and an arrow.
        m.Finger = new[] { Img("Finger", m.transform, 60, 250, 80, 80, false, 0f), Img("Arrow", m.transform, -60, 0, 60, 300, false, 0f) };
        return m.gameObject;
    }

    public static GameObject Mission5()
    {
        var m = PaperMission<Mission5>("Mission5", "DragPaper", out Image paper);
        m.DragPaper = paper;
        paper.gameObject.AddComponent<M5Drag>().Miss = m;
        PaperLimits(paper);
        m.LastPaper = LastSheet(paper);
        m.insectRect = Mosquito(paper, m, out m.insectShadow, out m.insect, out m.insectDeadOnPaper);
        m.insectFly = FlyingCopy(m.transform);
        // Where the shaken-off mosquito flies to (off the screen, top right).
        m.targetPos = Rect("targetPos", m.transform, 420, 650, 10, 10);
        m.targetCenter = Rect("targetCenter", m.transform, 80, -150, 10, 10);
        return m.gameObject;
    }

    public static GameObject Mission6()
    {
        var m = PaperMission<Mission6>("Mission6", "DragPaper", out Image paper);
        m.DragPaper = paper;
        paper.gameObject.AddComponent<M6Drag>().Miss = m;
        PaperLimits(paper);
        m.LastPaper = LastSheet(paper);
        var r = m.insectRect = Mosquito(paper, m, out m.insectShadow, out m.insect, out m.insectDeadOnPaper);
        // The spinning mosquito in flight (shown by the shake): a closed path of three seconds.
        m.insectRotate = Img("insectRotate", r, 0, 0, 100, 100, false, 0f);
        var path = m.insectRotate.gameObject.AddComponent<DOTweenPath>();
        path.duration = 3f;
        path.autoPlay = false;
        path.relative = true;
        path.wps = new List<Vector3> { new Vector3(-150, 100), new Vector3(150, 200), new Vector3(150, -100), Vector3.zero };
        // The swat area, touchable only during the flight, and the squashed mosquito where it was hit.
        m.BtnInsect = Img("BtnInsect", m.insectRotate.transform, 0, 0, 120, 120, false, 0f);
        m.BtnInsect.gameObject.AddComponent<Button>().onClick.AddPersistentListener(m, "Btn_InsectDead");
        m.insectDead = Img("insectDead", m.insectRotate.transform, 0, 0, 100, 100, false, 0f);
        m.insectDeadLiquid = Img("insectDeadLiquid", m.insectRotate.transform, 0, -20, 120, 60, false, 0f);
        m.insectFly = FlyingCopy(m.transform);
        m.targetCenter = Rect("targetCenter", m.transform, 80, -150, 10, 10);
        // The hand wiping the paper at the end, brought to the front (Parent) when it shows.
        m.HandClear = Img("HandClear", paper.transform.parent, 0, -400, 200, 200, false, 0f);
        m.Parent = (RectTransform)m.transform;
        return m.gameObject;
    }

    // The mission root and the paper: a tall strip (Image, touchable) hanging from the roll, with the
    // Rigidbody2D its release pushes.
    static T PaperMission<T>(string name, string paperName, out Image paper) where T : MissionBase
    {
        var go = Build.Prefab(name, typeof(T));
        ((RectTransform)go.transform).sizeDelta = new Vector2(640, 1136);
        var roll = Rect("Paper", go.transform, 0, 300, 300, 300);
        paper = Img(paperName, roll, 0, 1900, 300, 4200, true);
        paper.gameObject.AddComponent<Rigidbody2D>();
        return go.GetComponent<T>();
    }

    // The paper moves down only (the drag code), from y 1900 to y -2000.
    static void PaperLimits(Image paper)
    {
        var d = paper.GetComponent<DragBase>();
        d.m_Min = new Vector2(0, -2000);
        d.m_Max = new Vector2(0, 1900);
    }

    // The last sheet, at the strip's top end: out of the roll once the paper is below y -1900.
    static RectTransform LastSheet(Image paper) => Img("LastPaper", paper.transform, 0, 2000, 300, 200).rectTransform;

    // The mosquito, hidden until the first pull, landing low on the paper: sitting (insectShadow, a
    // button wired to Btn_InsectPaperDead), flying (insect) and squashed on the paper (insectDeadOnPaper).
    static RectTransform Mosquito(Image paper, MissionBase m, out Image shadow, out Image flying, out GameObject dead)
    {
        var r = Rect("insectRect", paper.transform, -60, -1550, 100, 100);
        shadow = Img("insectShadow", r, 0, 0, 80, 80, true);
        shadow.gameObject.AddComponent<Button>().onClick.AddPersistentListener(m, "Btn_InsectPaperDead");
        flying = Img("insect", r, 0, 0, 100, 100, false, 0f);
        dead = Img("insectDeadOnPaper", r, 0, 0, 100, 100).gameObject;
        dead.SetActive(false);
        r.gameObject.SetActive(false);
        return r;
    }

    // The mosquito that takes off from the last sheet when the paper runs out, growing to full size.
    static Image FlyingCopy(Transform t)
    {
        var i = Img("insectFly", t, 0, 450, 100, 100);
        i.rectTransform.localScale = new Vector3(0.5f, 0.5f, 1f);
        i.gameObject.SetActive(false);
        return i;
    }
}
