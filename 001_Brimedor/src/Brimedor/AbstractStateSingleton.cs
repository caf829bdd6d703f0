/*
 * Base for singleton screens tied to a SceneState. Initialize subscribes to FSM state changes and
 * sends CloseButton clicks to finish the close tutorial. On each change of this scene's FSM,
 * Toggle receives whether the scene's state is now active. When it becomes active, the location
 * tutorial plays and the location is recorded as viewed.
 */
using System.Collections;
using JetBrains.Annotations;
using TrollsModel;
using TrollsModel.TutorialRules;
using Brimedor.Tutorial;
using UnityEngine;
using UnityEngine.Events;
using Brimedor.StateMachine;

namespace Brimedor {
	public abstract class AbstractStateSingleton<TStateBehaviour> : Singleton<TStateBehaviour>
		where TStateBehaviour : class {
		[SerializeField, RequiredField]
		private SceneState scene;

		[SerializeField]
		private LocationType location;

		[SerializeField]
		private Brimedor.StateMachine.CloseButton closeButton;

		public SceneState Scene {
			get { return scene; }
		}

		public LocationType Location {
			get { return location; }
			set { location = value; }
		}

		public Brimedor.StateMachine.CloseButton CloseButton {
			get { return closeButton; }
			set { closeButton = value; }
		}

		[UsedImplicitly]
		public virtual IEnumerator Start() {
			// Polls once per frame until Rules.IsLoaded is true.
			while (!Rules.IsLoaded) {
				yield return null;
			}
		}

		protected override void Initialize() {
			Brimedor.StateMachine.FSMService.AddStateChangedListener(OnStateChanged);
			if (CloseButton != null) {
				CloseButton.AddListener(FinishCloseTutorial);
			}
		}

		private void FinishCloseTutorial() {
			Tutorials.FinishCloseTutorial(Location);
		}

		protected virtual void OnStateChanged(FSMDesc fsmDescriptor, StateDesc stateDesc) {
			// Changes on other FSMs are ignored, so Toggle is never called for them.
			if (Scene.State.FSM != fsmDescriptor) {
				return;
			}

			var toggle = Scene.State.Is(fsmDescriptor, stateDesc);
			Toggle(toggle);

			// Toggle(false) still runs on hide, but the tutorial and the viewed record happen only
			// on show.
			if (!toggle) {
				return;
			}

			PlayTutorial();
			Singleton<GameProgress>.Instance.AddLocationViewed(location);
		}

		protected void PlayTutorial() {
			// An Undefined location skips the tutorial, but OnStateChanged still records it as
			// viewed.
			if (Location == LocationType.Undefined) {
				return;
			}

			Singleton<Tutorials>.Instance.PlayTutorial(Location);
		}

		public void FinishCurrentTutorial() {
			Tutorials.FinishCurrentTutorial();
		}

		public virtual void DoAction(TutorialRule tutorial, TutorialActionRule action) {
		}

		protected void ShowTutorialAtCloseButton(Camera pointCamera, TutorialActionRule action, string text) {
			// Only TutorialElement is null-checked here, so CloseButton itself must be assigned.
			if (CloseButton.TutorialElement == null) {
				Log.ErrorNullRef("DialogPanel", "CloseButton.TutorialElement", this);
				return;
			}

			// The text is shown only when action.Text is set; otherwise null is passed.
			TutorialController.ShowTutorial(
				CloseButton.TutorialElement,
				pointCamera,
				action.Force,
				action.Arrow,
				action.Focus,
				action.Tap,
				action.Text ? text : null);
		}

		protected abstract void Toggle(bool toggle);
	}
}
