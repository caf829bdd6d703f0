/*
 * Opens the pause scene from a click, the Escape key, or the application being paused, but only
 * while the play state is current. The button can be pressed only during play, and Escape closes
 * the dialog popup when the pause state is already current.
 */
using JetBrains.Annotations;
using Brimedor;
using Brimedor.StateMachine;
using UnityEngine;
/// <summary>
/// Pause button handles toggling pause.
/// </summary>

public class PauseButton : AbstractButton
{
	[SerializeField]
	private FSMState play;

	[SerializeField]
	private FSMState pause;

	[SerializeField]
	private GameObject content;

	private bool isActive = true;

	private bool IsActive { get { return Stage.HasInstance() && Stage.Instance.GeneratedLevel != null && isActive; } }

	[UsedImplicitly]
	public void OnApplicationPause(bool isPausing)
	{
		if (isPausing)
		{
			// Going through OnClick applies the same play-state check as a normal click.
			OnClick();
		}
	}

	[UsedImplicitly]
	public void Update()
	{
		Interactable = play.IsCurrentState;

		if (Input.GetKeyDown(KeyCode.Escape) && play.IsCurrentState)
		{
			if (!pause.IsCurrentState)
			{
				SceneService.LoadPause(this);
			}
			else
			{
				Singleton<PopupService>.Instance.CloseDialogPopup();
			}
		}
	}

	protected override void OnClick()
	{
		if (!play.IsCurrentState)
		{
			return;
		}

		SceneService.LoadPause(this);
	}

	public void SetActive(bool active)
	{
		isActive = active;
		// Content is shown only when a generated level exists and the flag is true.
		content.SetActive(IsActive);
	}
}
