/* Part of the player stand-in: the game's first scene, as Unity would load it. Sets the host (screen,
   paths), hands the prefabs to the "prefabs" bundle, builds the camera, the event system, the canvas with
   UIRoot and the GameManager object, and runs the first frame so that GameManager boots the game.
   Callable more than once in a process (tests): later calls return the scene already built. */
using System;
using System.IO;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

public static class GameScene
{
    public static GameObject Canvas { get; private set; }
    public static GameObject GameManagerObject { get; private set; }

    // Builds the scene (once) with saves under persistentDataPath, and boots the game.
    public static GameObject Load(string persistentDataPath)
    {
        if (Canvas != null) return Canvas;
        Directory.CreateDirectory(persistentDataPath);
        Host.SetScreen(640, 1136);
        Host.SetPaths(Path.GetFullPath(persistentDataPath), AssetsFolder());
        Prefabs.RegisterAll();

        var cam = new GameObject("Main Camera", typeof(Camera));
        cam.tag = "MainCamera";
        new GameObject("EventSystem", typeof(EventSystem));

        // Scene objects made by Build wake up at the next frame, in this order, with their fields set.
        var canvas = Build.Node("Canvas", null, Vector2.zero, new Vector2(640, 1136), typeof(Canvas), typeof(UIRoot));
        canvas.GetComponent<Canvas>().worldCamera = cam.GetComponent<Camera>();
        var t = canvas.transform;
        var root = canvas.GetComponent<UIRoot>();
        root.m_MissionRoot = Prefabs.Rect("MissionRoot", t, 0, 0, 640, 1136);
        root.m_Layers = new RectTransform[3];
        for (int i = 0; i < 3; i++) root.m_Layers[i] = Prefabs.Rect("Layer_" + (Depth)i, t, 0, 0, 640, 1136);
        root.m_LoadingBg = Prefabs.Img("LoadingBg", t, 0, 0, 640, 1136, false, 0f);
        root.m_TopText = Prefabs.Txt("TopText", t, 0, 480, 600, 80);
        GameManagerObject = Build.Node("GameManager", null, typeof(GameManager));
        Canvas = canvas;
        Host.Frame();
        return canvas;
    }

    // The repo's assets/ folder: the nearest folder above the program that holds one.
    public static string AssetsFolder()
    {
        for (var d = new DirectoryInfo(AppContext.BaseDirectory); d != null; d = d.Parent)
            if (Directory.Exists(Path.Combine(d.FullName, "assets")))
                return Path.Combine(d.FullName, "assets");
        throw new DirectoryNotFoundException("no assets/ folder above " + AppContext.BaseDirectory);
    }
}
