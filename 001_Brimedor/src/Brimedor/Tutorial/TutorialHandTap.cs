/*
 * Puts a hand over a target transform as seen in the tutorial view. The target's position is
 * projected to the screen by its own camera and back into the world by the tutorial camera, with
 * local z zeroed. LateUpdate repeats this while the target reports a change. No rotation is
 * copied, and Hide clears the target to stop tracking.
 */
using JetBrains.Annotations;
using UnityEngine;

namespace Brimedor.Tutorial {
	public class TutorialHandTap : Singleton<TutorialHandTap> {
		[SerializeField]
		private Transform debugTransform;
		[SerializeField]
		private float distance;
		[SerializeField]
		private Camera tutorialCamera;
		[SerializeField]
		private ContentPanel content;
		[SerializeField]
		private Transform hand;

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
			content.SetActive(true);
		}

		private void UpdatePosRot() {
			var pos = CurrentPoint.position;
			if (CurrentCamera != null) {
				pos = CurrentCamera.WorldToScreenPoint(pos);
				pos = tutorialCamera.ScreenToWorldPoint(pos);
			}

			hand.position = pos;
			pos = hand.localPosition;
			hand.localPosition = new Vector3(pos.x, pos.y, 0);
		}

		public void Hide() {
			CurrentPoint = null;
			if (!content.IsActive)
				return;
			content.SetActive(false);
		}

		[UsedImplicitly]
		public void LateUpdate() {
			if (CurrentPoint != null && CurrentPoint.hasChanged) {
				UpdatePosRot();
			}
		}
	}
}
