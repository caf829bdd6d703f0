using System;
using UnityEngine;

/// <summary>
/// This script returns its game object to the pool when the effect reports it is done.
/// </summary>
public class PoolWhenDone : MonoBehaviour
{
	[NonSerialized]
	private UnityEngine.Object prefab;

	public UnityEngine.Object Prefab { get { return prefab; } set { prefab = value; } }

	public void OnDone()
	{
		// Prefab must be set by whoever spawned this object, so it goes back to the matching pool.
		PoolService.Put(Prefab, gameObject);
	}
}
