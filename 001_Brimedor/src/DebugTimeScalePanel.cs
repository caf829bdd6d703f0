/*
 * Steps the debug time scale up or down and shows the current Time.timeScale, refreshed on every
 * frame.
 */
using UnityEngine;

public class DebugTimeScalePanel : MonoBehaviour
{
    [SerializeField]
	private FloatLabel label;

	private void OnIncrease()
	{
		DebugTimeScale.Inc();
	}

	private void OnDecrease()
	{
		DebugTimeScale.Dec();
	}

	private void Update()
	{
		label.Value = Time.timeScale;
	}
}
