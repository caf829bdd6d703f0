/*
 * Scene-level helper that tutorial scripts call to point at, enable or disable parts of the game
 * HUD. Slot buttons are looked up by entity name in the troll, spell or ultimate panel. Each
 * button's TutorialElement is handed, with the tutorial camera, to TutorialController, and its
 * Coroutine is returned so a script can yield on it until the tip, arrow or hand animation ends. A
 * lookup that finds no button logs an error and returns null instead of throwing. Readiness checks
 * read the shared recharge timers kept in GameState.
 */
using UnityEngine;
using UnityEngine.Serialization;

namespace Brimedor.Tutorial
{
	public class GameTutorial : Singleton<GameTutorial>
	{
		/// <summary>
		/// FormerlySerializedAs keeps the camera reference that scenes saved under the old field
		/// name "camera", so the rename does not drop it.
		/// </summary>
		[SerializeField]
		[FormerlySerializedAs("camera")]
		private Camera tutorialCamera;
		[SerializeField]
		private EntitySlotPanel trollSlotPanel;
		[SerializeField]
		private EntitySlotPanel spellSlotPanel;
		[SerializeField]
		private EntitySlotPanel ultimateSlotPanel;
		[SerializeField]
		private SellButton sellButton;
		[SerializeField]
		private PauseButton pauseButton;

		[SerializeField]
		private MojoLabel mojo;
		
		/// <summary>
		/// Shows a text tip with no highlighted element; the text key is passed through unchanged.
		/// </summary>
		public Coroutine ShowTips(string textKey)
		{
			return TutorialController.ShowTips(textKey);
		}

		/// <summary>
		/// The bool flags go unchanged to TutorialController.ShowTutorial; this method and the unit
		/// and ultimate variants differ only in which panel is searched.
		/// </summary>
		public Coroutine ShowTutorialAtSpell(string entityName, bool force, bool arrow, bool focus, bool tap, string textKey)
		{
			SlotButton slotButton = spellSlotPanel.FindSlotButton(entityName);
			// A missing button is logged rather than thrown, and null is returned; a coroutine
			// that yields on null just continues after one frame, so the step is effectively
			// skipped.
			if(slotButton == null)
			{
				Log.ErrorNullRef("Tutorial", "SlotButton (" + entityName + ")");
				return null;
			}
			return TutorialController.ShowTutorial(slotButton.TutorialElement, tutorialCamera, force, arrow, focus, tap, textKey);
		}

		public Coroutine ShowTutorialAtUnit(string entityName, bool force, bool arrow, bool focus, bool tap, string textKey)
		{
			SlotButton slotButton = trollSlotPanel.FindSlotButton(entityName);
			if(slotButton == null)
			{
				Log.ErrorNullRef("Tutorial", "SlotButton (" + entityName + ")");
				return null;
			}
			return TutorialController.ShowTutorial(slotButton.TutorialElement, tutorialCamera, force, arrow, focus, tap, textKey);
		}

		public Coroutine ShowTutorialAtUltimate(string entityName, bool force, bool arrow, bool focus, bool tap, string textKey)
		{
			SlotButton slotButton = ultimateSlotPanel.FindSlotButton(entityName);
			if(slotButton == null)
			{
				Log.ErrorNullRef("Tutorial", "SlotButton with the RuleName " + entityName + ". " +
					"This means that it could not find a slot button with the RuleName " + entityName + " in it, " +
					"so ShowTutorialAtUltimate does not work as it doesn't know which ultimate slot to drag from");
				return null;
			}
			return TutorialController.ShowTutorial(slotButton.TutorialElement, tutorialCamera, force, arrow, focus, tap, textKey);
		}

		public void SetMojoActive(bool active)
		{
			mojo.SetActive(active);
		}

		public Coroutine ShowTutorialAtRecycleButton(bool force, bool arrow, bool focus, bool tap, string textKey)
		{
			return TutorialController.ShowTutorial(sellButton.TutorialElement, tutorialCamera, force, arrow, focus, tap, textKey);
		}

		public Coroutine ShowTutorialAtPause(bool force, bool arrow, bool focus, bool tap, string textKey)
		{
			return TutorialController.ShowTutorial(pauseButton.TutorialElement, tutorialCamera, force, arrow, focus, tap, textKey);
		}

		public Coroutine ShowTutorialAtMojo(bool force, bool arrow, bool focus, bool tap, string textKey)
		{
			return TutorialController.ShowTutorial(mojo.TutorialElement, tutorialCamera, force, arrow, focus, tap, textKey);
		}

		/// <summary>
		/// Returns true (ready) when no timer exists for the name. FindRechargeTime can return null, for example
		/// before StartPlay has filled the list.
		/// </summary>
		public bool IsReady(string entityName)
		{
			GameState.RechargeTimer timer = GameState.FindRechargeTime(entityName);
			if(timer == null)
			{
				return true;
			}
			// A timer counts as ready once it has been counted down to zero; UpdateRechargeTimes
			// clamps it there, so it never goes below 0.
			return timer.RechargeTimeLeft <= 0;
		}

		public Coroutine DragHandFromTrollSlotToGrid(string entityName, Grid grid, bool force = true, bool focus = false)
		{
			SlotButton slotButton = trollSlotPanel.FindSlotButton(entityName);
			if(slotButton == null)
			{
				Log.ErrorNullRef("Tutorial", "SlotButton with the RuleName " + entityName + ". " +
					"This means that it could not find a slot button with the RuleName " + entityName + " in it, " +
					"so DragHandFromTrollSlotToGrid does not work as it doesn't know which troll slot to drag from");
				return null;
			}
			// The target cell is converted to a world point by the stage field, and the same
			// tutorial camera is passed for both the slot element and the world target; force
			// defaults to true and focus to false.
			return TutorialController.ShowHandDrag(slotButton.TutorialElement, Stage.Instance.Field.ToWorld(grid), tutorialCamera, tutorialCamera, 
				force, focus);
		}

		public Coroutine DragHandFromSpellSlotToGrid(string entityName, Grid grid, bool force = true, bool focus = false)
		{
			SlotButton slotButton = spellSlotPanel.FindSlotButton(entityName);
			if(slotButton == null)
			{
				Log.ErrorNullRef("Tutorial", "SlotButton with the RuleName " + entityName + ". " +
					"This means that it could not find a slot button with the RuleName " + entityName + " in it, " +
					"so DragHandFromSpellSlotToGrid does not work as it doesn't know which spell slot to drag from");
				return null;
			}
			return TutorialController.ShowHandDrag(slotButton.TutorialElement, Stage.Instance.Field.ToWorld(grid), tutorialCamera, tutorialCamera,
			    force, focus);
		}

		public void SetUnitButtonActive(string entityName, bool active)
		{
			SetSlotButtonActive(trollSlotPanel, entityName, active);
		}

		public void SetUltimateButtonActive(string entityName, bool active)
		{
			SetSlotButtonActive(ultimateSlotPanel, entityName, active);
		}

		public void SetSpellButtonActive(string entityName, bool active)
		{
			SetSlotButtonActive(spellSlotPanel, entityName, active);
		}

		/// <summary>
		/// Shared by the three Set...ButtonActive methods; an unknown name logs an error and
		/// changes nothing.
		/// </summary>
		private static void SetSlotButtonActive(EntitySlotPanel panel, string entityName, bool active)
		{
			SlotButton slotButton = panel.FindSlotButton(entityName);
			if(slotButton == null)
			{
				Log.ErrorNullRef("Tutorial", "SlotButton with the RuleName " + entityName + ". " +
					"This means that it could not find a slot button with the RuleName " + entityName + " in it, " +
					"so SetSlotButtonActive does not work as it doesn't know which slot to set active to " + active);
				return;
			}
			slotButton.SetActive(active);
		}

		public void SetRecycleButtonActive(bool active)
		{
			sellButton.SetActive(active);
		}

		public void SetPauseButtonActive(bool active)
		{
			pauseButton.SetActive(active);
		}

		public Coroutine MovePrefabFromGridToMojo(GameObject prefab, Vector2 position)
		{
			// Animates the prefab from the given position to the mojo label's effect position,
			// with the tutorial camera used for both ends.
			return TutorialController.ShowPrefabMove(prefab, position, tutorialCamera, mojo.TutorialEffectPosition, tutorialCamera);
		}
	}
}
