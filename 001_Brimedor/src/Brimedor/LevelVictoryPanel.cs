using System.Collections.Generic;
using Brimedor.StateMachine;
using UnityEngine;

namespace Brimedor
{
	/// <summary>
	/// Shown after a won level: the stars earned and the trolls lost; continuing leaves for the
	/// level's campaign map, or the village for a level outside a campaign.
	/// </summary>
	public class LevelVictoryPanel : StateDialogSingleton<LevelVictoryPanel>
	{
		[SerializeField]
		private List<GameObject> stars = new List<GameObject>();

		[SerializeField]
		private IntLabel trollsLost;

		[SerializeField]
		private ButtonContent continueButton;

		[SerializeField]
		private StateDesc offState;

		public static VictoryContext Context { get; set; }

		protected override void Open()
		{
			base.Open();
			for (var i = 0; i < stars.Count; i++)
			{
				stars[i].SetActive(i < Context.Stars);
			}
			trollsLost.Value = Context.TrollsLost;
			continueButton.SetListener(() => ReturnToMap(this, Scene.State.FSM, offState));
		}

		/// <summary>
		/// Closes the panel's machine and loads the map.
		/// </summary>
		public static void ReturnToMap(MonoBehaviour behaviour, FSMDesc fsm, StateDesc off)
		{
			FSMService.Go(fsm, off);
			LoadMap(behaviour);
		}

		/// <summary>
		/// Clears the level's units and background and the screen stack (the map the level was
		/// started from leaves its state), then loads the campaign map of the level just played, or
		/// the village for a level outside a campaign.
		/// </summary>
		public static Coroutine LoadMap(MonoBehaviour behaviour)
		{
			Stage.Instance.DestroyAll();
			FSMService.ClearStack();
			var level = Stage.Instance.LevelRule;
			var campaign = level != null && Levels.IsCampaignLevel(level) ? Levels.GetCampaign(level) : null;
			return campaign != null ? SceneService.LoadCampaign(behaviour, campaign) : SceneService.LoadVillage(behaviour);
		}

		public class VictoryContext
		{
			public int Stars { get; set; }

			public int TrollsLost { get; set; }
		}
	}
}
