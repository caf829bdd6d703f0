using Brimedor.StateMachine;
using UnityEngine;

namespace Brimedor
{
	/// <summary>
	/// Shown after a lost level: retry plays the level again, continue leaves for the map.
	/// </summary>
	public class LevelDefeatPanel : StateDialogSingleton<LevelDefeatPanel>
	{
		[SerializeField]
		private ButtonContent retryButton;

		[SerializeField]
		private ButtonContent continueButton;

		[SerializeField]
		private StateDesc offState;

		public static DefeatContext Context { get; set; }

		protected override void Open()
		{
			base.Open();
			retryButton.SetListener(Retry);
			continueButton.SetListener(() => LevelVictoryPanel.ReturnToMap(this, Scene.State.FSM, offState));
		}

		private void Retry()
		{
			FSMService.Go(Scene.State.FSM, offState);
			Stage.Instance.DestroyAll();
			SceneService.LoadGame(this, Stage.Instance.LevelRule, null, Stage.Instance.Play);
		}
	}
}
