using UnityEngine;

/// <summary>
/// Swaps this object for a prefab where a unit dropped an item, fading the new one in.
/// </summary>
public class ReplaceItem : PausableCoroutineBehaviour
{
    public GameObject Prefab;
    // This script had the life of its own GameObject

    void OnDropItem(Unit unit)
    {
        GameObject gameObject = PoolService.Instantiate(Prefab) as GameObject;
        gameObject.transform.position = unit.Position;
        gameObject.AddComponent<FadeInOut>().FadingLength = 0.5f;
        // Destroys this script's own GameObject, not the one just spawned.
        PoolService.Destroy(GameObject);
    }
}
