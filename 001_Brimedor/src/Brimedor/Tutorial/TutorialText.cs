/*
 * Shows a text at a target transform in the tutorial view. Show sets the content's Key and the
 * target, and UpdatePosRot projects the target through its camera into the tutorial camera,
 * flattens local z and copies the target's rotation. LateUpdate repeats this while the target
 * reports a change, and Hide clears the target.
 */
using JetBrains.Annotations;
using UnityEngine;

namespace Brimedor.Tutorial {
	public class TutorialText : Singleton<TutorialText> {
		[SerializeField]
		private TextContent textContent;
		[SerializeField]
		private RectTransform textTransform;
		[SerializeField]
		private Camera tutorialCamera;

		public Transform CurrentPoint { get; set; }

		public Camera CurrentCamera { get; set; }

		public void Show(Transform point, Camera pointCamera, string text) {
			CurrentCamera = pointCamera;
			CurrentPoint = point;
			UpdatePosRot();
			textContent.Key = text;
			textContent.SetActive(true);
		}

		private void UpdatePosRot() {
			var pos = CurrentPoint.position;
			if (CurrentCamera != null) {
				pos = CurrentCamera.WorldToScreenPoint(pos);
				pos = tutorialCamera.ScreenToWorldPoint(pos);
			}

			textTransform.position = pos;
			pos = textTransform.localPosition;
			textTransform.localPosition = new Vector3(pos.x, pos.y, 0);

			var eulerAngles = CurrentPoint.eulerAngles;
			textTransform.eulerAngles = eulerAngles;
		}

		public void Hide() {
			CurrentPoint = null;
			if (!textContent.IsActive)
				return;
			textContent.SetActive(false);
		}

		[UsedImplicitly]
		public void LateUpdate() {
			if (CurrentPoint != null && CurrentPoint.hasChanged) {
				UpdatePosRot();
			}
		}
	}
}
