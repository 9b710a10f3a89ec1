/*
 * Opens the game's windows. Each window is made once from the prefab of its name in the prefabs
 * bundle, put in the UIRoot layer of its m_Depth and given Init; OpenWindow then opens it (again)
 * and returns it. GetWindow gives null for a window never opened.
 */
using System.Collections.Generic;
using UnityEngine;

public class WindowManager
{
    public static readonly WindowManager Instance = new WindowManager();

    private Dictionary<WindowName, WindowBase> m_Windows = new Dictionary<WindowName, WindowBase>();

    public T OpenWindow<T>(WindowName name) where T : WindowBase
    {
        WindowBase window;
        if (!m_Windows.TryGetValue(name, out window))
        {
            window = Object.Instantiate(AssetBundleManager.Instance.LoadAsset<GameObject>(AssetBundleNames.prefabs, name.ToString())).GetComponent<WindowBase>();
            window.transform.SetParent(UIRoot.Instance.m_Layers[(int)window.m_Depth], false);
            window.Init(name);
            m_Windows.Add(name, window);
        }
        window.Open();
        return (T)window;
    }

    public T GetWindow<T>(WindowName name) where T : WindowBase
    {
        WindowBase window;
        m_Windows.TryGetValue(name, out window);
        return (T)window;
    }

    public void CloseWindow(WindowName name)
    {
        WindowBase window;
        if (m_Windows.TryGetValue(name, out window))
            window.Close();
    }
}
