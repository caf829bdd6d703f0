/*
 * Service singleton that caches prefabs by name, loaded from Resources under "Prefabs/". GetPrefab
 * loads synchronously on a miss. LoadPrefabAsyncIntoCache is a coroutine that loads in the
 * background and then fills the cache, and loadingPrefabs keeps a second async load of the same
 * name from starting. ClearAll empties the cache and asks Resources to unload unused assets.
 */
using System.Collections.Generic;
using UnityEngine;

public class PrefabCache : ServiceSingleton<PrefabCache>
{
    private Dictionary<string, GameObject> cache = new Dictionary<string, GameObject>();

    private const string Dir = "Prefabs/";

    public void ClearAll()
    {
        cache.Clear();
        Resources.UnloadUnusedAssets();
    }

    public GameObject GetPrefab(string prefabName)
    {
        GameObject go = null;
        // A failed load stores null, so later calls return null without retrying.
        if (!cache.TryGetValue(prefabName, out go))
        {
            go = Resources.Load(Dir + prefabName) as GameObject;
            cache.Add(prefabName, go);
        }
        return go;
    }

    private List<string> loadingPrefabs = new List<string>();

    public System.Collections.IEnumerator LoadPrefabAsyncIntoCache(string prefabName)
    {
        if (!cache.ContainsKey(prefabName) && !loadingPrefabs.Contains(prefabName))
        {
            loadingPrefabs.Add(prefabName);
            ResourceRequest request = Resources.LoadAsync(Dir + prefabName);
            yield return request;

            // Waiting for this Coroutine to finish...  (over many frames)
            loadingPrefabs.Remove(prefabName);

            // Checked again after the wait because GetPrefab may have filled the entry meanwhile.
            // Add would throw on the duplicate key.
            if (!cache.ContainsKey(prefabName))
                cache.Add(prefabName, request.asset as GameObject);
        }
    }

}
