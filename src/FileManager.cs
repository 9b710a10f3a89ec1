/*
 * Reads, writes and deletes UTF-8 text files under Application.persistentDataPath. Errors are
 * logged, not thrown. WriteFile returns false on failure, and ReadFile returns an empty string
 * both for a missing file and for a read error.
 */
using UnityEngine;
using System.IO;


/// <summary>
/// 用来读取储存文件
/// </summary>
public class FileManager
{

    public static bool WriteFile(string FileName, string Text)
    {
        try
        {
            // File.Create replaces any file already at that path, so each write stores the whole
            // text.
            using (FileStream fs = File.Create(Application.persistentDataPath + "//" + FileName))
            {
                using (StreamWriter sw = new StreamWriter(fs, System.Text.Encoding.UTF8))
                {
                    sw.Write(Text);
                    sw.Flush();
                }
            }
        }
        catch (System.Exception e)
        {
            Debug.LogError(e.ToString());
            return false;
        }
        return true;
    }

    public static string ReadFile(string FileName)
    {
        string path = Application.persistentDataPath + "//" + FileName;
        // A missing file gives the same empty string as an empty file, so callers cannot tell the
        // two apart.
        if (!File.Exists(path))
        {
            return string.Empty;
        }
        string text = string.Empty;
        try
        {
            using (FileStream fs = File.Open(path, FileMode.Open, FileAccess.Read))
            {
                using (StreamReader sr = new StreamReader(fs, System.Text.Encoding.UTF8))
                {
                    text = sr.ReadToEnd();
                }
            }
        }
        catch (System.Exception e)
        {
            Debug.LogError(e.ToString());
            return string.Empty;
        }
        return text;
    }

    public static void DeleteFile(string FileName)
    {
        string path = Application.persistentDataPath + "/" + FileName;
        if (!File.Exists(path))
        {
            return;
        }

        try
        {
            // A failed delete is logged and ignored.
            File.Delete(path);
        }
        catch (System.Exception e)
        {

            Debug.LogError(e.ToString());
        }

    }
}
