/*
 * Names the asset bundles that hold the game's loadable content.
 */
using UnityEngine;

public enum AssetBundleNames
{
    gamedatas,    //gamedata
    textures,    //textures
    prefabs,       //prefab(store in bundle)
    sounds      //sounds
}
