using JetBrains.Annotations;
using Brimedor;
using UnityEngine;
/// <summary>
/// Component that causes pausable infrastructure to pause.
/// </summary>
public class PauseGameWhenEnabled : MonoBehaviour
{
	[UsedImplicitly]
	private void OnEnable()
	{
		if (Pause.HasInstance())
		{
			// Counted so several enabled pausers stack and the game resumes only when all are
			// disabled.
			Pause.Instance.PauseCount++;
		}
	}

	[UsedImplicitly]
	private void OnDisable()
	{
		if (Pause.HasInstance())
		{
			Pause.Instance.PauseCount--;
		}
	}
}
