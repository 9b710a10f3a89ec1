/*
 * Keeps the mission being played (m_MissionNow, which stays set while its result is shown) and the
 * panels and pops open in it. A pop opened from a bag item releases that item in the bag when it
 * closes.
 */
using System.Collections.Generic;
using UnityEngine;

public class MissionManager
{
    public static readonly MissionManager Instance = new MissionManager();

    public MissionBase m_MissionNow;

    private Stack<PanelBase> m_Panels = new Stack<PanelBase>();
    // The panels and bag pops given Init (once each).
    private HashSet<MonoBehaviour> m_Inited = new HashSet<MonoBehaviour>();
    // Open pops, each with the bag item that opened it (null if none).
    private Stack<KeyValuePair<PopBase, string>> m_Pops = new Stack<KeyValuePair<PopBase, string>>();

    // Makes the mission from the prefab "Mission<number>" and opens it.
    public void OpenMission(MissionName name)
    {
        GameObject mission = Object.Instantiate(AssetBundleManager.Instance.LoadAsset<GameObject>(AssetBundleNames.prefabs, "Mission" + ((int)name + 1)));
        mission.transform.SetParent(UIRoot.Instance.m_MissionRoot, false);
        m_MissionNow = mission.GetComponent<MissionBase>();
        m_MissionNow.Init(name);
        m_MissionNow.Open();
    }

    // Ends the mission being played, if any, and removes it.
    public void CloseMission()
    {
        if (m_MissionNow == null)
            return;
        m_MissionNow.Close();
        m_MissionNow.gameObject.SetActive(false);
        Object.Destroy(m_MissionNow.gameObject);
        m_MissionNow = null;
    }

    public void OpenPanel(PanelBase panel)
    {
        if (m_Inited.Add(panel))
            panel.Init();
        m_Panels.Push(panel);
        panel.Open();
    }

    public void ClosePanel()
    {
        m_Panels.Pop().Close();
    }

    public void OpenPop(PopBase pop)
    {
        m_Pops.Push(new KeyValuePair<PopBase, string>(pop, null));
        pop.Open();
    }

    public void OpenBagPop(string itemName)
    {
        PopBase pop = m_MissionNow.transform.Find(itemName).GetComponent<PopBase>();
        if (m_Inited.Add(pop))
            pop.Init(itemName);
        m_Pops.Push(new KeyValuePair<PopBase, string>(pop, itemName));
        pop.Open();
    }

    public void ClosePop()
    {
        KeyValuePair<PopBase, string> pop = m_Pops.Pop();
        pop.Key.Close();
        if (pop.Value != null)
            WindowManager.Instance.GetWindow<Window_Bag>(WindowName.Window_Bag).CloseBagPop(pop.Value);
    }

    // Ends the mission's play (a skip ends it as its win does) and closes its panels and pops.
    public void ClearAll()
    {
        if (m_MissionNow != null)
        {
            m_MissionNow.isEnd = true;
            m_MissionNow.isRun = false;
        }
        while (m_Panels.Count > 0)
            m_Panels.Pop().Close();
        while (m_Pops.Count > 0)
            m_Pops.Pop().Key.Close();
    }
}
