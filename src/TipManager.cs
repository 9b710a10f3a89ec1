/*
 * Keeps the tip configuration and the list of bought tip IDs. Init parses the tip config from JSON
 * and loads the bought list from the GameTips file. The queries read both. AddUnLockTip adds a new
 * ID and rewrites the whole file. Tip IDs start with a mission number followed by an underscore,
 * and the mission lookups parse that prefix.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class TipManager : MonoBehaviour
{
    /// <summary>
    /// 单例
    /// </summary>
    private static TipManager m_Instance;
  
    public static TipManager Instance
    {
        get
        {
            // This getter never creates the instance; it only warns and returns null.
            if (m_Instance == null)
            {
                Debug.LogWarning(" TipManager is NUll");
            }
            return m_Instance;
        }
    }

    //static 构造函数单例
    static TipManager()
    {
        try
        {
            // The static constructor builds the singleton object the first time the type is used.
            // If a UnityException is thrown, it is logged and m_Instance stays null.
            GameObject manager = new GameObject("TipManager");
            m_Instance = manager.AddComponent<TipManager>();
            DontDestroyOnLoad(manager);
        }
        catch (UnityException)
        {
            Debug.LogWarning("It looks like you have the TipManager on a GameObject in your scene. Please remove the script from your scene.");
        }
    }

    /// <summary>
    /// 提示的配置数据文件
    /// </summary>
    public TipData m_TipData;

    /// <summary>
    /// 已经购买的提示
    /// </summary>
    private List<string> m_GameTips;

    /// <summary>
    /// 初始化游戏提示
    /// </summary>
    public void Init(TextAsset textAsset)
    {
        // A null textAsset leaves m_TipData null. Bad config JSON returns early, before the bought
        // list is loaded.
        TipData tipdata = null;
        if (textAsset != null)
        {
            try
            {
                tipdata = JsonUtility.FromJson<TipData>(textAsset.text);
            }
            catch (Exception)
            {
                Debug.LogError("提示配置文件错误!");
                return;
            }
        }

        m_TipData = tipdata;
        string tipsJson = FileManager.ReadFile("GameTips");
        // A missing or unreadable GameTips file ends here with m_GameTips null, and it is then
        // replaced by an empty list.
        try
        {
            m_GameTips = JsonUtility.FromJson<Serialization<string>>(tipsJson).ToList();
        }
        catch (Exception e)
        {
            Debug.LogWarning(e);
        }

        if (m_GameTips == null)
        {
            m_GameTips = new List<string>();
        }
    }

    /// <summary>
    /// 获取提示配置文件里所有的提示数据
    /// </summary>
    /// <returns></returns>
    public List<TipsInfo> GetAllTipsInfo()
    {
        return m_TipData.TipConfig;
    }

    /// <summary>
    /// 获取目标关卡的所有的提示数据对象
    /// </summary>
    public List<TipsInfo> GetNowMissionAllTipsInfo(int mission)
    {
        List<TipsInfo> info = new List<TipsInfo>();
        for (int i = 0; i < m_TipData.TipConfig.Count; i++)
        {
            if (m_TipData.TipConfig[i].GetMissionId() == mission)
            {
                info.Add(m_TipData.TipConfig[i]);
            }
        }
        // Returns null, not an empty list, when the mission has no tips.
        if (info.Count > 0)
        {
            return info;
        }
        return null;
    }

    /// <summary>
    /// 获取任意关卡已经购买的提示
    /// </summary>
    /// <param name="mission"></param>
    /// <returns></returns>
    public List<string> GetMissionAreadyBuyTips(int mission)
    {
        List<string> info = new List<string>();

        for (int i = 0; i < m_GameTips.Count; i++)
        {
            string tipId = m_GameTips[i];
            // The text before the first underscore is taken as the mission. "3_2" gives 3, and a
            // non-numeric prefix parses as 0.
            string[] parts = tipId.Split('_');

            int missionId = 0;
            int.TryParse(parts[0], out missionId);
            if (missionId == mission)
            {
                info.Add(tipId);
            }
        }
        return info;
    }

    /// <summary>
    /// 当前提示是否解锁
    /// </summary>
    /// <param name="ID"></param>
    /// <returns></returns>
    public bool IsUnLock(string ID)
    {
        for (int i=0;i< m_GameTips.Count;i++)
        {
            if(m_GameTips[i] == ID)
            {
                return true;
            }
        }
        return false;
    }

    /// <summary>
    /// 增加提示
    /// </summary>
    /// <param name="ID"></param>
    /// <returns></returns>
    bool AddUnLock(string ID)
    {
        // A duplicate ID is neither added nor saved. A new ID rewrites the file with the whole
        // list. The method returns true whether or not the write succeeds.
        bool alreadyAdded = false;
        for (int i = 0; i < m_GameTips.Count; i++)
        {
            if (m_GameTips[i] == ID)
            {
                alreadyAdded = true;
                break;
            }
        }
        if (alreadyAdded==false)
        {
            m_GameTips.Add(ID);
            string json = JsonUtility.ToJson(new Serialization<string>(m_GameTips));
            FileManager.WriteFile("GameTips", json);
        }
        return true; 
    }

    public static void AddUnLockTip(string ID)
    {
        // Goes through Instance, which can return null.
        Instance.AddUnLock(ID);
    }

    /// <summary>
    /// 拿到TipInfo
    /// </summary>
    /// <param name="id"></param>
    /// <returns></returns>
    public TipsInfo GetTipInfoByID(string id)
    {
        return m_TipData.GetTipInfoByID(id);
    }

}

/// <summary>
/// 内部类:提示配置文件
/// </summary>
[Serializable]
public class TipData
{
    /// <summary>
    /// 提示的配置文件
    /// </summary>
    public List<TipsInfo> TipConfig;

    /// <summary>
    /// 通过ID拿到TipsInfo
    /// </summary>
    /// <param name="id"></param>
    /// <returns></returns>
    public TipsInfo GetTipInfoByID(string id)
    {
        // Linear search that returns the first matching ID, or null if there is none.
        for(int i=0;i< TipConfig.Count;i++)
        {
            if (TipConfig[i].ID == id)
            {
                return TipConfig[i];
            }
        }
        return null;
    }

    /// <summary>
    /// 通过ID删除对应的提示信息
    /// </summary>
    /// <param name="id"></param>
    public void RemoveTipInfoByID(string id)
    {
        for (int i = 0; i < TipConfig.Count; i++)
        {
            if (TipConfig[i].ID == id)
            {
                TipConfig.RemoveAt(i);
                // Only the first entry with that ID is removed.
                break;
            }
        }
    }
}

/// <summary>
/// 内部类:提示配置文件 详细信息
/// </summary>
[Serializable]
public class TipsInfo
{
    /// <summary>
    /// Its leading number, up to the first underscore, is the mission the tip belongs to.
    /// </summary>
    public string ID;                             //提示的ID
    public string PicName;                        //图片名
    public int UseGold;                           //使用金币数
    public string Condition;                      //提示条件
    public string InScene;                        //是否进入场景
    public string TipLanguage;                    //语言


    public int GetMissionId()
    {
        // Parsed the same way as the bought IDs. "12_a" gives 12, and a prefix that is not a
        // number gives 0.
        string[] parts = ID.Split('_');

        int missionId = 0;
        int.TryParse(parts[0], out missionId);
        return missionId;
    }
}
