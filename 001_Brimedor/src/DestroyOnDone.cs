/*
 * Hands its own game object to PoolService.Destroy when OnDone is received.
 */
using UnityEngine;

public class DestroyOnDone : MonoBehaviour
{
    private void OnDone()
    {
        PoolService.Destroy(gameObject);
    }
}
