/*
 * Caches effect prefabs loaded from Resources under their name; a missing or destroyed cache entry
 * is loaded again.
 */
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Visual effect prefabs by name, from Resources/Effects.
/// </summary>
public static class EffectRegistry
{
    private static readonly Dictionary<string, GameObject> effects = new Dictionary<string, GameObject>();

    public static GameObject FindByName(string name)
    {
        GameObject effect;
        if (!effects.TryGetValue(name, out effect) || effect == null)
        {
            effect = Resources.Load<GameObject>("Effects/" + name);
            if (effect == null)
            {
                Log.Error("EffectRegistry", ErrorCode.MissingPrefab, "No effect named " + name);
                // A failed load isn't cached, so each later request for that name tries Resources
                // again and logs again.
                return null;
            }
            effects[name] = effect;
        }
        return effect;
    }
}
