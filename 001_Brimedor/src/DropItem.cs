/*
 * On OnDropItem, detaches this object and moves it down at 1.5 units per second for 0.2 seconds,
 * about 0.3 units, then destroys it.
 */
using System.Collections;
using UnityEngine;

public class DropItem : PausableCoroutineBehaviour
{
	private const float Length = 0.2f;
	private const float Distance = 0.3f;

	private void OnDropItem(Unit unit)
	{
		StartPausableCoroutine(Drop());
	}

	private IEnumerator Drop()
	{
		Transform.parent = null;
		float time = 0f;
		while (time < Length)
		{
			Transform.position += new Vector3(0, -1, 0) * 1.5f* Time.deltaTime;
			time += Time.deltaTime;
			yield return null;
		}
		PoolService.Destroy(GameObject);
	}
}
