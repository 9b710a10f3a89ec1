/*
 * The game's data, all static. Settings and achievements are two key/value files, "Setting" and
 * "Collect", read from disk on every query and rewritten on every save; the numbers live in
 * PlayerPrefs. So deleting those files and PlayerPrefs clears everything. Operation flags belong
 * to the mission being played. The channel is Google Play; this is not the ad-free build.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public static class GameDataManager
{
    public static readonly bool IsWhiteBag = false;
    public static readonly bool IsGoogle = true;
    public static readonly bool IsIOS = false;
    public static readonly bool IsTapTap = false;
    public static readonly bool Is3839 = false;
    public static readonly bool IsMaoZhua = false;
    public static readonly bool Is360GameHall = false;
    public static readonly bool IsOppo = false;
    public static readonly bool IsVivo = false;

    // An achievement was unlocked in the mission now played, and which one (0 = none).
    public static bool IsCollectActive;
    public static int WhichCollect;

    public static int Gold { get { return PlayerPrefs.GetInt("Gold", 0); } set { PlayerPrefs.SetInt("Gold", value); } }
    public static int AdCount { get { return PlayerPrefs.GetInt("AdCount", 0); } set { PlayerPrefs.SetInt("AdCount", value); } }
    public static int Medal { get { return PlayerPrefs.GetInt("Medal", 0); } set { PlayerPrefs.SetInt("Medal", value); } }
    public static int OldMedal { get { return PlayerPrefs.GetInt("OldMedal", 0); } set { PlayerPrefs.SetInt("OldMedal", value); } }
    public static int Mission { get { return PlayerPrefs.GetInt("Mission", 0); } set { PlayerPrefs.SetInt("Mission", value); } }
    public static int Language { get { return PlayerPrefs.GetInt("Language", 2); } set { PlayerPrefs.SetInt("Language", value); } }
    public static int InsectDead { get { return PlayerPrefs.GetInt("InsectDead", 0); } set { PlayerPrefs.SetInt("InsectDead", value); } }
    public static int MouseKnock { get { return PlayerPrefs.GetInt("MouseKnock", 0); } set { PlayerPrefs.SetInt("MouseKnock", value); } }
    public static bool IsOpenSound { get { return PlayerPrefs.GetInt("IsOpenSound", 1) == 1; } set { PlayerPrefs.SetInt("IsOpenSound", value ? 1 : 0); } }

    // One flag: set when the player goes to rate the game, read as "has rated".
    public static bool IsAppriseLoading { get { return PlayerPrefs.GetInt("IsApprise", 0) == 1; } set { PlayerPrefs.SetInt("IsApprise", value ? 1 : 0); } }
    public static bool IsApprise { get { return IsAppriseLoading; } }

    public static float ScreenAspect { get { return (float)Screen.height / Screen.width; } }

    public static bool GetSetttingData(string key, bool defaultValue = false)
    {
        return GetData("Setting", key, defaultValue);
    }

    public static void SaveSetting(string key, string value)
    {
        SaveData("Setting", key, value);
    }

    public static bool GetCollectData(string key, bool defaultValue = false)
    {
        return GetData("Collect", key, defaultValue);
    }

    public static void SaveCollect(string key, string value)
    {
        SaveData("Collect", key, value);
    }

    public static bool GetOperation(string name)
    {
        bool done;
        MissionManager.Instance.m_MissionNow.m_OperationDic.TryGetValue(name, out done);
        return done;
    }

    public static void SetOperation(string name)
    {
        MissionManager.Instance.m_MissionNow.m_OperationDic[name] = true;
    }

    public static void GamePause(int timeScale, bool flag)
    {
        Time.timeScale = timeScale;
    }

    public static ItemInfo GetItemInfo(string itemName)
    {
        TextAsset config = AssetBundleManager.Instance.LoadAsset<TextAsset>(AssetBundleNames.gamedatas, "ItemConfig");
        ItemType type = ItemType.Normal;
        foreach (ItemData item in JsonUtility.FromJson<ItemConfig>(config.text).Items)
        {
            if (item.Name == itemName)
                type = (ItemType)item.Type;
        }
        return new ItemInfo(itemName, AssetBundleManager.Instance.LoadAsset<Sprite>(AssetBundleNames.textures, itemName), type);
    }

    private static KeyValueData Load(string fileName)
    {
        string text = FileManager.ReadFile(fileName);
        return text == string.Empty ? new KeyValueData() : JsonUtility.FromJson<KeyValueData>(text);
    }

    private static bool GetData(string fileName, string key, bool defaultValue)
    {
        KeyValueData data = Load(fileName);
        int index = data.Keys.IndexOf(key);
        return index < 0 ? defaultValue : data.Values[index] == "1";
    }

    private static void SaveData(string fileName, string key, string value)
    {
        KeyValueData data = Load(fileName);
        int index = data.Keys.IndexOf(key);
        if (index < 0)
        {
            data.Keys.Add(key);
            data.Values.Add(value);
        }
        else
        {
            data.Values[index] = value;
        }
        FileManager.WriteFile(fileName, JsonUtility.ToJson(data));
    }
}

/// <summary>
/// The "Setting" and "Collect" files: keys and their values, side by side.
/// </summary>
[Serializable]
public class KeyValueData
{
    public List<string> Keys = new List<string>();
    public List<string> Values = new List<string>();
}

/// <summary>
/// The item table "ItemConfig": each item's name and (int)ItemType.
/// </summary>
[Serializable]
public class ItemConfig
{
    public List<ItemData> Items;
}

[Serializable]
public class ItemData
{
    public string Name;
    public int Type;
}
