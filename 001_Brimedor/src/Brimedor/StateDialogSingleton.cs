using System.Collections;
using TrollsModel.TutorialRules;
using UnityEngine;
using UnityEngine.Events;

namespace Brimedor
{
	/// <summary>
	/// A screen shown through its DialogPanel: entering its state opens the panel, leaving it
	/// closes the panel and turns it off once the close animation is done.
	/// </summary>
	public abstract class StateDialogSingleton<TStateBehaviour> : AbstractStateSingleton<TStateBehaviour>
		where TStateBehaviour : class
	{
		[SerializeField]
		private DialogPanel dialogPanel;

		public DialogPanel DialogPanel
		{
			get { return dialogPanel; }
			set { dialogPanel = value; }
		}

		public bool IsOpen { get; private set; }

		protected override void Initialize()
		{
			base.Initialize();
			if (DialogPanel != null && Scene != null)
			{
				DialogPanel.UpdateFSMState(Scene.State);
			}
		}

		/// <summary>
		/// Waits for the rules, then turns the panel off unless the screen was opened meanwhile.
		/// </summary>
		public override IEnumerator Start()
		{
			yield return StartCoroutine(base.Start());
			TurnOff();
		}

		protected override void Toggle(bool toggle)
		{
			if (toggle)
			{
				Open();
			}
			else if (IsOpen)
			{
				Close();
			}
		}

		protected virtual void Open()
		{
			Open(null);
		}

		/// <summary>
		/// finished runs when the open animation is done (at once without a panel).
		/// </summary>
		protected void Open(UnityAction finished)
		{
			IsOpen = true;
			if (DialogPanel == null)
			{
				if (finished != null)
				{
					finished();
				}
				return;
			}
			DialogPanel.GameObject.SetActive(true);
			DialogPanel.Open(finished);
		}

		protected virtual void Close()
		{
			IsOpen = false;
			if (DialogPanel == null)
			{
				TurnOff();
				return;
			}
			DialogPanel.Close(TurnOff);
		}

		/// <summary>
		/// Hides the panel; does nothing while the screen is open.
		/// </summary>
		protected virtual void TurnOff()
		{
			if (!IsOpen && DialogPanel != null)
			{
				DialogPanel.GameObject.SetActive(false);
			}
		}

		protected void ShowTutorialAtBackButton(TutorialActionRule action, string textKey)
		{
			DialogPanel.ShowTutorialAtBackButton(action.Force, action.Arrow, action.Focus, action.Tap, action.Text ? textKey : null);
		}

		protected void ShowTutorialAtCloseButton(TutorialActionRule action, string textKey)
		{
			DialogPanel.ShowTutorialAtCloseButton(action.Force, action.Arrow, action.Focus, action.Tap, action.Text ? textKey : null);
		}
	}
}
