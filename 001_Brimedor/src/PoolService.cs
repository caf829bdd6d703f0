/*
 * Every instance the pool makes is created by Take, which either pops a waiting instance from the
 * stack kept for its prefab or instantiates a new one and records which prefab it came from. Get
 * places what Take returns and activates it. Put deactivates an instance, parents it under the
 * service and pushes it on its prefab's stack. The rule overloads of Get and Put resolve their
 * prefab through a cache of Resources loads, and Update makes the entries of the pre-spawn list
 * one at a time, once each time LoadNext is set.
 */
using System.Collections;
using System.Collections.Generic;
using Brimedor.Village;
using TrollsModel;
using TrollsModel.Rules;
using UnityEngine;

/// <summary>
/// Reuses game objects instead of creating and destroying them. Instances are pooled per prefab, and
/// per rule through the prefab the rule names under Resources: units "Units/{UnitRule.Prefab}",
/// village entities "{VillageEntityRule.Prefab}", campaigns "Campaigns/{CampaignRule.Name}". A put
/// object waits inactive under the service until a Get of the same prefab takes it again; Destroy
/// puts back what the pool made and destroys anything else. Positions given to Get are local to
/// the parent.
/// </summary>
public class PoolService : Singleton<PoolService>
{
    /// <summary>
    /// Prefabs to instance ahead of use, made one entry per LoadNext.
    /// </summary>
    [SerializeField]
    private List<PoolCount> preSpawned = new List<PoolCount>();

    /// <summary>
    /// Index of the next pre-spawn entry; CurrentPreSpawned takes it modulo the list length.
    /// </summary>
    private int preSpawnIndex;
    /// <summary>
    /// Waiting instances per prefab; a stack, so the instance put back most recently is taken
    /// first.
    /// </summary>
    private readonly Dictionary<Object, Stack<GameObject>> pools = new Dictionary<Object, Stack<GameObject>>();
    /// <summary>
    /// Instances now waiting in some pool; Put checks it so that putting the same object twice does
    /// not push it twice.
    /// </summary>
    private readonly HashSet<GameObject> pooled = new HashSet<GameObject>();
    /// <summary>
    /// Each instance Take created, mapped to its prefab; Destroy looks objects up here to tell
    /// pool-made ones from others.
    /// </summary>
    private readonly Dictionary<GameObject, Object> spawned = new Dictionary<GameObject, Object>();
    private readonly Dictionary<string, GameObject> rulePrefabs = new Dictionary<string, GameObject>();
    /// <summary>
    /// Keyed by prefab.name, so two prefabs with the same name share one count.
    /// </summary>
    private readonly SortedDictionary<string, int> instantiateCount = new SortedDictionary<string, int>();

    /// <summary>
    /// Set to make the next entry of the pre-spawn list, in the next Update.
    /// </summary>
    public bool LoadNext { get; set; }

    public PoolCount CurrentPreSpawned
    {
        // Wraps around: with 3 entries and preSpawnIndex 4, entry 1 is current, and after the last
        // entry the list starts again.
        get { return preSpawned.Count > 0 ? preSpawned[preSpawnIndex % preSpawned.Count] : null; }
    }

    /// <summary>
    /// How many instances the pool has created, by prefab name.
    /// </summary>
    public static SortedDictionary<string, int> InstantiateCount { get { return Instance.instantiateCount; } }

    public void Update()
    {
        if (!LoadNext)
        {
            return;
        }

        // Cleared first, so each setting of LoadNext makes at most one entry.
        LoadNext = false;
        PoolCount entry = CurrentPreSpawned;
        if (entry != null && entry.Prefab != null)
        {
            for (int i = 0; i < entry.Count; i++)
            {
                Put(entry.Prefab, Take(entry.Prefab));
            }
            preSpawnIndex++;
        }
    }

    public static GameObject Get(GameObject prefab, Transform parent, Vector3 localPosition = default(Vector3))
    {
        // Without explicit values the instance gets the prefab's own local rotation and scale.
        return prefab == null ? null : Get(prefab, parent, localPosition, prefab.transform.localRotation, prefab.transform.localScale);
    }

    public static GameObject Get(GameObject prefab, Transform parent, Vector3 localPosition, Quaternion localRotation, Vector3 localScale)
    {
        if (prefab == null)
        {
            Log.ErrorNullRef("Pool", "prefab");
            return null;
        }

        // A reused instance is inactive; a new one is as active as its prefab.
        GameObject instance = Instance.Take(prefab);
        Transform transform = instance.transform;
        // False keeps local values, so the assignments below are relative to parent; with a null
        // parent the object sits at the scene root and local values are world values.
        transform.SetParent(parent, false);
        transform.localPosition = localPosition;
        transform.localRotation = localRotation;
        transform.localScale = localScale;
        // Activated only after it is placed, so its OnEnable already sees the final parent and
        // transform.
        instance.SetActive(true);
        return instance;
    }

    public static T Get<T>(GameObject prefab, Transform parent, Vector3 localPosition = default(Vector3))
    {
        return Component<T>(Get(prefab, parent, localPosition));
    }

    public static T Get<T>(GameObject prefab, Transform parent, Vector3 localPosition, Quaternion localRotation, Vector3 localScale)
    {
        return Component<T>(Get(prefab, parent, localPosition, localRotation, localScale));
    }

    public static UnitSettings Get(UnitRule rule, Transform parent, Vector3 localPosition = default(Vector3))
    {
        return Get<UnitSettings>(Instance.RulePrefab("Units/" + rule.Prefab), parent, localPosition);
    }

    /// <summary>
    /// With matchParentLayer, the entity takes the parent's layer, as a preview inside a panel needs.
    /// </summary>
    public static VillageEntitySettings Get(VillageEntityRule rule, Transform parent, bool matchParentLayer = false)
    {
        var settings = Get<VillageEntitySettings>(Instance.RulePrefab(rule.Prefab), parent);
        if (settings != null && matchParentLayer && parent != null)
        {
            settings.gameObject.SetLayerRecursively(parent.gameObject.layer);
        }
        return settings;
    }

    public static CampaignSettings Get(CampaignRule rule, Transform parent)
    {
        var settings = Get<CampaignSettings>(Instance.RulePrefab("Campaigns/" + rule.Name), parent);
        if (settings != null)
        {
            // Stored on the settings so that Put(CampaignSettings) can rebuild the same prefab
            // path later.
            settings.CampaignRule = rule;
        }
        return settings;
    }

    /// <summary>
    /// Takes a pooled instance of the effect prefab and starts it.
    /// </summary>
    public static BaseVisualEffect GetVisualEffect(GameObject prefab, Transform parent = null, Vector3 localPosition = default(Vector3))
    {
        var effect = Get<BaseVisualEffect>(prefab, parent, localPosition);
        if (effect != null)
        {
            // Remembered so PutVisual returns the effect to this prefab's pool.
            effect.Prefab = prefab;
            effect.Create();
        }
        return effect;
    }

    public static void Put(Object prefab, GameObject instance)
    {
        if (instance == null)
        {
            return;
        }

        // Without a prefab there is no pool to key by, so the object is destroyed.
        if (prefab == null)
        {
            Object.Destroy(instance);
            return;
        }

        PoolService service = Instance;
        // Add returns false when the instance is already waiting.
        if (!service.pooled.Add(instance))
        {
            return;
        }

        instance.SetActive(false);
        // Kept under the service while inactive; false keeps its local transform values.
        instance.transform.SetParent(service.Transform, false);
        Stack<GameObject> pool;
        if (!service.pools.TryGetValue(prefab, out pool))
        {
            pool = new Stack<GameObject>();
            service.pools.Add(prefab, pool);
        }
        pool.Push(instance);
    }

    public static void Put(UnitRule rule, UnitSettings settings)
    {
        if (settings != null)
        {
            Put(Instance.RulePrefab("Units/" + rule.Prefab), settings.gameObject);
        }
    }

    public static void Put(VillageEntityRule rule, VillageEntitySettings settings)
    {
        if (settings != null)
        {
            Put(Instance.RulePrefab(rule.Prefab), settings.gameObject);
        }
    }

    public static void Put(CampaignSettings settings)
    {
        if (settings != null)
        {
            Put(Instance.RulePrefab("Campaigns/" + settings.CampaignRule.Name), settings.gameObject);
        }
    }

    public static void PutAndClear(Object prefab, List<GameObject> instances)
    {
        foreach (var instance in instances)
        {
            Put(prefab, instance);
        }
        // The list is emptied because the instances now belong to the pool.
        instances.Clear();
    }

    public static void PutVisual(BaseVisualEffect effect)
    {
        Put(effect.Prefab, effect.gameObject);
    }

    /// <summary>
    /// A game object comes from the pool; anything else is instantiated as usual.
    /// </summary>
    public static Object Instantiate(Object original)
    {
        var prefab = original as GameObject;
        // The prefab's world position and rotation become the instance's position at the scene
        // root.
        return prefab != null ? Instantiate(original, prefab.transform.position, prefab.transform.rotation) : Object.Instantiate(original);
    }

    public static Object Instantiate(Object original, Vector3 position, Quaternion rotation)
    {
        var prefab = original as GameObject;
        // A null parent makes these position and rotation world values.
        return prefab != null ? Get(prefab, null, position, rotation, prefab.transform.localScale) : Object.Instantiate(original, position, rotation);
    }

    /// <summary>
    /// Puts back an object the pool made (after delay seconds); destroys anything else.
    /// </summary>
    public static void Destroy(Object target, float delay = 0f)
    {
        var instance = target as GameObject;
        Object prefab;
        // HasInstance is tested before Instance, so destroying objects never creates the service;
        // objects missing from spawned were not made by the pool and are destroyed.
        if (instance == null || !HasInstance() || !Instance.spawned.TryGetValue(instance, out prefab))
        {
            Object.Destroy(target, delay);
        }
        else if (delay > 0f)
        {
            // The delay runs on the service's coroutine in Unity's scaled time.
            Instance.StartCoroutine(PutLater(prefab, instance, delay));
        }
        else
        {
            Put(prefab, instance);
        }
    }

    private static IEnumerator PutLater(Object prefab, GameObject instance, float delay)
    {
        yield return new WaitForSeconds(delay);
        Put(prefab, instance);
    }

    private static T Component<T>(GameObject instance)
    {
        return instance != null ? instance.GetComponent<T>() : default(T);
    }

    private GameObject Take(GameObject prefab)
    {
        Stack<GameObject> pool;
        if (pools.TryGetValue(prefab, out pool))
        {
            // Entries destroyed while waiting compare equal to null and are dropped, and removed
            // from pooled as well.
            while (pool.Count > 0)
            {
                GameObject reused = pool.Pop();
                pooled.Remove(reused);
                if (reused != null)
                {
                    return reused;
                }
            }
        }

        var created = (GameObject)Object.Instantiate(prefab);
        // Recorded so Destroy later pools this instance instead of destroying it.
        spawned[created] = prefab;
        int count;
        // A prefab not yet counted leaves count at 0, so the first instance counts 1.
        instantiateCount.TryGetValue(prefab.name, out count);
        instantiateCount[prefab.name] = count + 1;
        return created;
    }

    private GameObject RulePrefab(string path)
    {
        GameObject prefab;
        // A path that is not cached, or whose cached prefab is null, is loaded again, so a missing
        // prefab logs its error on each request.
        if (!rulePrefabs.TryGetValue(path, out prefab) || prefab == null)
        {
            prefab = Resources.Load<GameObject>(path);
            if (prefab == null)
            {
                Log.Error("Pool", ErrorCode.MissingPrefab, "No prefab at Resources/" + path);
            }
            // Cached even when null.
            rulePrefabs[path] = prefab;
        }
        return prefab;
    }
}
