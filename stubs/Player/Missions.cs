/* Part of the player stand-in: the mission prefabs' builders, registered by prefab name
   ("Mission1".."Mission24"). Each mission's builder is a `public static GameObject MissionN()` of this
   partial class, three to a file (Missions1to3.cs .. Missions22to24.cs); Prefabs.RegisterAll hands
   each one's prefab to the "prefabs" bundle. */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using UnityEngine;

public static partial class Missions
{
    public static readonly Dictionary<string, Func<GameObject>> Builders = typeof(Missions)
        .GetMethods(BindingFlags.Public | BindingFlags.Static)
        .Where(m => m.Name.StartsWith("Mission") && m.ReturnType == typeof(GameObject) && m.GetParameters().Length == 0)
        .ToDictionary(m => m.Name, m => (Func<GameObject>)m.CreateDelegate(typeof(Func<GameObject>)));
}
