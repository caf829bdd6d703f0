/*
 * Static cache of materials, one per texture path, each built on the Character shader, which is
 * loaded lazily from Resources. On the first request for a path GetMaterial loads the texture,
 * wraps it in a new Material and stores it. Later requests for that path get the same instance
 * back. ClearAll unloads each cached texture and destroys each material through PoolService.
 */
using System.Collections.Generic;
using UnityEngine;
using TrollsModel;
using TrollsModel.Rules;

public static class MaterialCache
{
	public const string Dir = "Textures/";

	private static readonly Dictionary<string, Material> cache = new Dictionary<string, Material>();
	private static Shader shader;
	public static Shader Shader { get { if (shader == null) shader = Resources.Load<Shader>("Shaders/Character"); return shader; } }

	public static void ClearAll()
	{
		foreach (var kpv in cache)
		{
			Resources.UnloadAsset(kpv.Value.mainTexture);
			PoolService.Destroy(kpv.Value);
		}
		cache.Clear();
	}

	public static Material GetMaterial(string texName, UnityEngine.Object requester)
	{
        Material mat = null;
        if (!cache.TryGetValue(texName, out mat))
        {
            var tex = Resources.Load<Texture2D>(texName);
            // A missing texture logs a warning and returns null without caching anything, so the
            // next request tries the load again.
            if (tex == null)
            {
                Log.WarnNullRef("Textures", tex + " with textName=" + texName, requester);
                return null;
            }

            mat = new Material(Shader) { mainTexture=tex };
            cache.Add(texName, mat);
        }
        return mat;
	}

	public static string GetUnitMaterialPath(UnitRule unitRule)
	{
		// A unit rule whose Prefab is "Goblin", asked for texture "Body", resolves to
		// "Units/Goblin/Body".
		return "Units/" + unitRule.Prefab + "/";
	}

	public static Material GetMaterial(UnitRule unitRule, string textureName)
	{
		return GetMaterial(GetUnitMaterialPath(unitRule) + textureName, null);
	}
}
