/*
 * Loads assets from the asset bundles under Application.streamingAssetsPath, one file per bundle
 * named as AssetBundleNames. Each bundle is opened once and kept.
 */
using System.Collections.Generic;
using System.IO;
using UnityEngine;

public class AssetBundleManager
{
    public static readonly AssetBundleManager Instance = new AssetBundleManager();

    private Dictionary<AssetBundleNames, AssetBundle> m_Bundles = new Dictionary<AssetBundleNames, AssetBundle>();

    public T LoadAsset<T>(AssetBundleNames bundle, string name) where T : Object
    {
        AssetBundle assetBundle;
        if (!m_Bundles.TryGetValue(bundle, out assetBundle))
        {
            assetBundle = AssetBundle.LoadFromFile(Path.Combine(Application.streamingAssetsPath, bundle.ToString()));
            m_Bundles.Add(bundle, assetBundle);
        }
        return assetBundle.LoadAsset<T>(name);
    }
}
