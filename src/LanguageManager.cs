/*
 * Holds the texts of the current language. GetLanguageInfo loads the table
 * "Language" + GameDataManager.Language (one "id<TAB>text" a line, \n written as two characters).
 * GetText gives the id itself for an id the table lacks.
 */
using System.Collections.Generic;
using UnityEngine;

public class LanguageManager
{
    public static readonly LanguageManager Instance = new LanguageManager();

    private Dictionary<string, string> m_Texts = new Dictionary<string, string>();

    public void GetLanguageInfo()
    {
        m_Texts.Clear();
        TextAsset table = AssetBundleManager.Instance.LoadAsset<TextAsset>(AssetBundleNames.gamedatas, "Language" + GameDataManager.Language);
        foreach (string line in table.text.Split('\n'))
        {
            string[] parts = line.TrimEnd('\r').Split(new char[] { '\t' }, 2);
            if (parts.Length == 2)
                m_Texts[parts[0]] = parts[1].Replace("\\n", "\n");
        }
    }

    public string GetText(string id)
    {
        string text;
        if (m_Texts.TryGetValue(id, out text))
            return text;
        Debug.LogWarning("No text " + id);
        return id;
    }
}
