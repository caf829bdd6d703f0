using System.Collections;
using UnityEngine;

/// <summary>
/// Goes back to the pool, under Prefab, a fixed time after it is enabled.
/// </summary>
public class PoolAfterSeconds : MonoBehaviour
{
    [SerializeField]
    private float seconds = 2f;

    public GameObject Prefab { get; set; }

    public void OnEnable()
    {
        StartCoroutine(PoolLater());
    }

    private IEnumerator PoolLater()
    {
        yield return new WaitForSeconds(seconds);
        PoolService.Put(Prefab, gameObject);
    }
}
