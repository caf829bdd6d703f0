/*
 * Keeps an arrow over a target transform as seen in the tutorial view. Show stores the target and
 * its camera, and UpdatePosRot projects the target's position to the screen through that camera
 * and back into the world through the tutorial camera, then copies the target's world rotation.
 * LateUpdate repeats this while the target reports a change, and Hide clears the target to stop
 * it.
 */
using JetBrains.Annotations;
using UnityEngine;

namespace Brimedor.Tutorial {
	public class TutorialArrow : Singleton<TutorialArrow> {
		[SerializeField]
		private Transform debugTransform;
		[SerializeField]
		private Camera tutorialCamera;
		[SerializeField]
		private ContentPanel arrowContent;
		[SerializeField]
		private Transform arrow;

		public Transform CurrentPoint { get; set; }

		public Camera CurrentCamera { get; set; }

		protected override void Initialize() {
			base.Initialize();
			Hide();
		}

		[UsedImplicitly]
		public virtual void Start() {
		}

		public void Show(Transform point, Camera pointCamera) {
			CurrentCamera = pointCamera;
			CurrentPoint = point;
			UpdatePosRot();
			arrowContent.SetActive(true);
		}

		private void UpdatePosRot() {
			var pos = CurrentPoint.position;
			if (CurrentCamera != null) {
				pos = CurrentCamera.WorldToScreenPoint(pos);
				pos = tutorialCamera.ScreenToWorldPoint(pos);
			}

			arrow.position = pos;
			// Local z is zeroed after the world position is set, so the arrow stays on its
			// parent's plane and keeps only the mapped x and y.
			pos = arrow.localPosition;
			arrow.localPosition = new Vector3(pos.x, pos.y, 0);

			var eulerAngles = CurrentPoint.eulerAngles;
			arrow.eulerAngles = eulerAngles;
		}

		public void Hide() {
			CurrentPoint = null;
			if (!arrowContent.IsActive)
				return;
			arrowContent.SetActive(false);
		}

		[UsedImplicitly]
		public void LateUpdate() {
			// Unity sets hasChanged but nothing here clears it, so once it is set the arrow
			// re-tracks every frame.
			if (CurrentPoint != null && CurrentPoint.hasChanged) {
				UpdatePosRot();
			}
		}
	}
}
