/*
 * Draws a shrinking spotlight around a target: a circle hole with four masking rectangles around
 * it, placed at the target as seen by the tutorial camera. Show positions it once and starts an
 * open animation timed from startTime: LateUpdate shrinks the circle from startingSize toward
 * endSize and fades alpha in. FinishStart starts a separate fade-out timed from endTime, which
 * ends in FinishEnd and Hide. A negative startTime or endTime means that animation is not running,
 * and IsFocusing and IsFinishing mirror them for callers.
 */
using System.Collections;
using JetBrains.Annotations;
using UnityEngine;

namespace Brimedor.Tutorial {
	public class TutorialFocus : Singleton<TutorialFocus> {
		[SerializeField]
		private AnimationCurve openSize;
		[SerializeField]
		private AnimationCurve openAlpha;
		[SerializeField]
		private AnimationCurve closeAlpha;

		[SerializeField]
		private float startingSize = 1500;
		[SerializeField]
		private float endSize = 300;
		[SerializeField]
		private float openTime = 2f;

		[SerializeField]
		private float closeTime = 1f;

		[SerializeField]
		private Transform debugTransform;
		[SerializeField]
		private RectTransform circle;
		[SerializeField]
		private RectTransform top;
		[SerializeField]
		private RectTransform bottom;
		[SerializeField]
		private RectTransform left;
		[SerializeField]
		private RectTransform right;
		[SerializeField]
		private Camera tutorialCamera;
		[SerializeField]
		private ContentPanel content;
		[SerializeField]
		private CanvasGroup canvasGroup;
		[SerializeField]
		private Transform focus;

		public Transform CurrentPoint { get; set; }

		public Camera CurrentCamera { get; set; }

		public bool IsFocusing { get; set; }
		public bool IsFinishing { get; set; }

		private float startTime = -1;
		private float endTime = -1;

		protected override void Initialize() {
			base.Initialize();
			Hide();
		}

		[UsedImplicitly]
		public IEnumerator Start() {
			UpdateSize(300);

			yield return null;
		}

		/// <summary>
		/// The circle is diameter wide, and each side piece sits one radius out from the centre.
		/// The top and bottom pieces are 3000 tall so they cover the rest of the view. For 300 the
		/// radius is 150: left at (-150, 0), top at (0, 150) sized 300 by 3000.
		/// </summary>
		private void UpdateSize(float diameter) {
			circle.sizeDelta = new Vector2(diameter, diameter);
			var radius = diameter / 2;
			left.localPosition = new Vector2(-radius, 0);
			left.anchoredPosition = new Vector2(-radius, 0);

			right.localPosition = new Vector2(radius, 0);
			right.anchoredPosition = new Vector2(radius, 0);

			bottom.localPosition = new Vector2(0, -radius);
			bottom.anchoredPosition = new Vector2(0, -radius);
			bottom.sizeDelta = new Vector2(diameter, 3000);

			top.localPosition = new Vector2(0, radius);
			top.anchoredPosition = new Vector2(0, radius);
			top.sizeDelta = new Vector2(diameter, 3000);
		}

		public void Show(Transform point, Camera pointCamera) {
			IsFocusing = true;

			CurrentCamera = pointCamera;
			CurrentPoint = point;
			UpdatePos();
			content.SetActive(true);

			startTime = Time.time;
		}

		/// <summary>
		/// Only position is set, and only from Show, so the spotlight does not follow a target that
		/// moves later.
		/// </summary>
		private void UpdatePos() {
			var pos = CurrentPoint.position;
			if (CurrentCamera != null) {
				pos = CurrentCamera.WorldToScreenPoint(pos);
				pos = tutorialCamera.ScreenToWorldPoint(pos);
			}

			focus.position = pos;
			pos = focus.localPosition;
			focus.localPosition = new Vector3(pos.x, pos.y, 0);
		}

		public void Hide() {
			CurrentPoint = null;
			if (!content.IsActive)
				return;
			content.SetActive(false);
		}

		public void FinishStart() {
			IsFinishing = true;
			endTime = Time.time;
		}

		[UsedImplicitly]
		public void LateUpdate() {
			if (startTime >= 0) {
				var time = Time.time;
				var elapsed = time - startTime;
				// With openTime 2 and 1 second elapsed, frac is 0.5 and size is Lerp(1500, 300,
				// openSize(0.5)); Mathf.Lerp clamps its last argument to 0..1.
				var frac = elapsed / openTime;

				var size = Mathf.Lerp(startingSize, endSize, openSize.Evaluate(frac));
				UpdateSize(size);

				var alpha = Mathf.Lerp(0, 1, openAlpha.Evaluate(frac));
				canvasGroup.alpha = alpha;

				if (frac >= 1) {
					IsFocusing = false;
					startTime = -1;
				}
			}

			if (endTime >= 0) {
				var time = Time.time;
				var elapsed = time - endTime;
				var frac = elapsed / closeTime;

				var alpha = Mathf.Lerp(1, 0, closeAlpha.Evaluate(frac));
				canvasGroup.alpha = alpha;

				if (frac >= 1)
					FinishEnd();
			}
		}

		private void FinishEnd() {
			IsFinishing = false;
			endTime = -1;
			Hide();
		}
	}
}
