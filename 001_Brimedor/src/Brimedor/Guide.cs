/*
 * Drives a tutorial guide dialog whose settings come from the static Context, which a caller fills
 * before the dialog opens. Open uses it to pick the left or right character, its top or bottom
 * text box, the localized text, the tap hand and the close button, and PlayAnimations runs as the
 * open callback. The close button moves the state machine to offState, and Close later resumes
 * time and runs the context's close action. All three read the same static context, so replacing
 * it while a guide is showing changes what closing does.
 */
using UnityEngine;
using Brimedor.StateMachine;
using System.Collections;
using TrollsModel;
using TrollsModel.Rules;
using TutorialRules = TrollsModel.TutorialRules;

namespace Brimedor {

	public class Guide : StateDialogSingleton<Guide> {

		[SerializeField]
		private HorizontalGuidePosition left;
		[SerializeField]
		private HorizontalGuidePosition right;

		[SerializeField, SortingLayer]
		private int sortingLayerId;
		[SerializeField]
		private int sortOrder;

		[SerializeField]
		private ButtonContent guideCloseButton;

		[SerializeField]
		private FSMState offState;

		[SerializeField]
		private GameObject handTap;

		public static GuideContext Context { get; set; }

		/// <summary>
		/// Waits until WaitForRulesAndProgress.Wait clears before applying the sorting layer and
		/// the close-button listener, and only then runs the base Start coroutine and waits for it
		/// to finish.
		/// </summary>
		public override IEnumerator Start() {
			while (WaitForRulesAndProgress.Wait) {
				yield return null;
			}
			left.UpdateSortOrder (sortingLayerId, sortOrder);
			right.UpdateSortOrder (sortingLayerId, sortOrder);

			guideCloseButton.SetListener (CloseGuide);
			yield return StartCoroutine (base.Start ());
		}

		/// <summary>
		/// Moves the state machine to offState first; only guides that showed a close button count
		/// as a finished tutorial step for their location and play the close sound.
		/// </summary>
		private void CloseGuide() {
			FSMService.Go (offState);
			if (Context.CloseButton) {
				Tutorials.FinishTutorialGuide (Context.Location);
				Singleton<Sound>.Instance.PlayCloseGuide ();
			}
		}

		protected override void Toggle(bool toggle) {
			base.Toggle (toggle);
		}

		protected override void Open() {
			// Context is static and must be set before opening; without it the base open is
			// skipped entirely.
			if (Context == null) {
				Log.ErrorNullRef ("Guide", "GuideContext", this);
				return;
			}
			Open (PlayAnimations);
			Initialize (Context);
		}

		private void Initialize(GuideContext context) {
			// The right side shows for its two positions and the left side for every other one
			// (TOP, CENTER, LEFT and BOTTOM included); the top positions use the top hint.
			var isRight = context.Position == TutorialRules.GuidePosition.GuideBottomRight || context.Position == TutorialRules.GuidePosition.GuideTopRight;
			var isTop = context.Position == TutorialRules.GuidePosition.GuideTopLeft || context.Position == TutorialRules.GuidePosition.GuideTopRight || context.Position == TutorialRules.GuidePosition.TOP;
			left.SetActive (!isRight, isTop);
			right.SetActive (isRight, isTop);

			left.UpdateText (context.TextKey);
			right.UpdateText (context.TextKey);					

			left.Idle ();
			right.Idle ();

		   
			// The tap hand is shown only with a close button, and is reparented to the active
			// side's tap point with a zero local offset so it sits exactly on that point.
			handTap.SetActive(context.CloseButton);

			if (left.IsActive) {
				handTap.transform.SetParent (left.TapPoint, false);
				handTap.transform.localPosition = Vector3.zero;
			} else if (right.IsActive) {
				handTap.transform.SetParent (right.TapPoint, false);
				handTap.transform.localPosition = Vector3.zero;
			}

			guideCloseButton.SetActive (context.CloseButton);
		}

		private void PlayAnimations() {
			Singleton<Sound>.Instance.PlayGuide ();
			left.Talk ();
			right.Talk ();
		}

		protected override void Close() {
			base.Close ();
			// Resumes play only for guides that stopped time, then runs the caller's close action
			// after the base close.
			if (Context.StopTime) {
				PausableSingleton<Pause>.Instance.StopPause (false);
			}
			if (Context.CloseAction != null) {
				Context.CloseAction ();
			}
		}

		protected override void TurnOff() {
			base.TurnOff ();
		}

		/// <summary>
		/// Per-guide settings from the constructor: text key, position, whether a close button
		/// shows, whether time was stopped, an action run on close, and the location whose tutorial
		/// the close button finishes.
		/// </summary>
		public class GuideContext {
			[SerializeField]
			private string textKey;
			[SerializeField]
			private TutorialRules.GuidePosition position;
			[SerializeField]
			private bool closeButton;
			[SerializeField]
			private bool stopTime;
			[SerializeField]
			private System.Action closeAction;
			[SerializeField]
			private LocationType location;

			public GuideContext( LocationType locationType, string key, TutorialRules.GuidePosition position, bool closeButton, bool stopTime, System.Action action) {
				Location = locationType;
				TextKey = key;
				Position = position;
				CloseButton = closeButton;
				StopTime = stopTime;
				CloseAction = action;
			}

			public string TextKey {
				get {
					return textKey;
				}
				set {
					textKey = value;
				}
			}

			public TutorialRules.GuidePosition Position {
				get {
					return position;
				}
				set {
					position = value;
				}
			}

			public bool CloseButton {
				get {
					return closeButton;
				}

				set {
					closeButton = value;
				}
			}

			public bool StopTime {
				get {
					return stopTime;
				}

				set {
					stopTime = value;
				}
			}

			public System.Action CloseAction {
				get {
					return closeAction;
				}

				set {
					closeAction = value;
				}
			}

			public LocationType Location {
				get {
					return location;
				}

				set {
					location = value;
				}
			}
		}
	}
	
}
