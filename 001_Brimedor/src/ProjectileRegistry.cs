using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Projectile descriptions by name, each with the prefab of that name in its folder under Resources.
/// </summary>
public static class ProjectileRegistry
{
    private static readonly Dictionary<string, ProjectileDesc> projectiles = new Dictionary<string, ProjectileDesc>();

    public static ProjectileDesc FindByName(string name)
    {
        ProjectileDesc desc;
        if (!projectiles.TryGetValue(name, out desc) || desc == null || desc.Prefab == null)
        {
            desc = ScriptableObject.CreateInstance<ProjectileDesc>();
            desc.name = name;
            desc.Prefab = Resources.Load<GameObject>(desc.PrefabDir + "/" + name);
            if (desc.Prefab == null)
            {
                Log.Error("ProjectileRegistry", ErrorCode.MissingPrefab, "No projectile named " + name);
                return null;
            }
            projectiles[name] = desc;
        }
        return desc;
    }
}
