using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Named scene groups that spawned battle objects are kept under, and pooled entities.
/// </summary>
public static class AssetHelper
{
    private static readonly Dictionary<string, Transform> groups = new Dictionary<string, Transform>();

    /// <summary>
    /// The root object of the named group, created when missing.
    /// </summary>
    public static Transform GetGroup(string name)
    {
        Transform group;
        if (!groups.TryGetValue(name, out group) || group == null)
        {
            group = new GameObject(name).transform;
            groups[name] = group;
        }
        return group;
    }

    /// <summary>
    /// A pooled instance of the entity's prefab at position, in the group named after its folder.
    /// </summary>
    public static GameObject GetFromPool(EntityDesc desc, Vector2 position)
    {
        return PoolService.Get(desc.Prefab, GetGroup(desc.PrefabDir), position);
    }
}
