/* Part of the stand-in for the Unity engine: AssetBundle over a folder. LoadAsset looks first at the
   assets added in memory with AddAsset (stand-in only), then at files in the folder: <name>.txt/.json
   as TextAsset, <name>.png as Sprite (a Texture2D sized from the PNG header), <name>.wav as AudioClip.
   The same name always gives the same object. */
using System;
using System.Collections.Generic;
using System.IO;

namespace UnityEngine
{
    public class AssetBundle : Object
    {
        static readonly Dictionary<string, Dictionary<string, Object>> s_Memory = new Dictionary<string, Dictionary<string, Object>>(StringComparer.OrdinalIgnoreCase);
        static readonly Dictionary<string, Object> s_FileCache = new Dictionary<string, Object>(StringComparer.OrdinalIgnoreCase);
        string m_Folder;

        AssetBundle() { }

        public static void AddAsset(string bundleName, Object asset)
        {
            if (!s_Memory.TryGetValue(bundleName, out var assets)) s_Memory[bundleName] = assets = new Dictionary<string, Object>(StringComparer.OrdinalIgnoreCase);
            assets[asset.name] = asset;
        }

        /// <summary>
        /// Unlike Unity, which reads a bundle file and gives null on failure, this takes a folder
        /// and always returns a bundle.
        /// </summary>
        public static AssetBundle LoadFromFile(string path) => new AssetBundle { m_Folder = path, name = Path.GetFileName(path.TrimEnd('/', '\\')) };

        public T LoadAsset<T>(string name) where T : Object => LoadAsset(name, typeof(T)) as T;
        public Object LoadAsset(string name, Type type)
        {
            // Any folder part and extension in the request are dropped, so only the bare file
            // name, in any case, is looked up.
            name = Path.GetFileNameWithoutExtension(name);
            Object asset = null;
            if (s_Memory.TryGetValue(this.name, out var assets)) assets.TryGetValue(name, out asset);
            if (asset == null) asset = LoadFile(name);
            if (asset is Sprite sprite && (type == typeof(Texture2D) || type == typeof(Texture))) return sprite.texture;
            if (asset is GameObject go && typeof(Component).IsAssignableFrom(type)) return go.GetComponent(type);
            return type.IsInstanceOfType(asset) ? asset : null;
        }

        Object LoadFile(string name)
        {
            if (!Directory.Exists(m_Folder)) return null;
            string file = null;
            foreach (string ext in new[] { ".txt", ".json", ".bytes", ".png", ".wav" })
            {
                string p = Path.Combine(m_Folder, name + ext);
                if (File.Exists(p)) { file = p; break; }
            }
            if (file == null)
                foreach (string f in Directory.GetFiles(m_Folder, "*", SearchOption.AllDirectories))
                    if (string.Equals(Path.GetFileNameWithoutExtension(f), name, StringComparison.OrdinalIgnoreCase)) { file = f; break; }
            if (file == null) return null;
            string key = Path.GetFullPath(file);
            if (s_FileCache.TryGetValue(key, out Object cached)) return cached;
            Object asset;
            switch (Path.GetExtension(file).ToLowerInvariant())
            {
                case ".png":
                    Texture2D tex = Texture2D.FromPng(file);
                    asset = Sprite.Create(tex, new Rect(0, 0, tex.width, tex.height), new Vector2(0.5f, 0.5f));
                    break;
                case ".wav": asset = AudioClip.FromWav(file); break;
                default: asset = new TextAsset(File.ReadAllBytes(file), Path.GetFileNameWithoutExtension(file)); break;
            }
            asset.name = Path.GetFileNameWithoutExtension(file);
            s_FileCache[key] = asset;
            return asset;
        }
    }
}
