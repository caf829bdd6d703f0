/*
 * Loops a hand animation that drags from a start point to an end point, with a fixed arrow showing
 * the direction. Show maps both points into the tutorial camera's view through
 * ComputeRelativePositions, sizes and rotates the arrow, and starts the timer. LateUpdate then
 * cycles through a hold at the start, motion along the curve, a hold at the end, and a restart.
 * Both points are kept as flat viewport points and turned back into world points each frame.
 */
using JetBrains.Annotations;
using UnityEngine;

namespace Brimedor.Tutorial {
	public class TutorialHandDrag : Singleton<TutorialHandDrag> {
		[SerializeField]
		private Transform debugTransformStart;
		[SerializeField]
		private Camera debugCameraStart;

		[SerializeField]
		private Transform debugTransformEnd;
		[SerializeField]
		private Camera debugCameraEnd;

		[SerializeField]
		private Camera tutorialCamera;
		[SerializeField]
		private ContentPanel content;
		[SerializeField]
		private RectTransform canvas;
		[SerializeField]
		private RectTransform arrow;
		[SerializeField]
		private Transform hand;
		[SerializeField]
		private Animator animator;

		[SerializeField]
		private float timeAtStart;
		[SerializeField]
		private float timeAtEnd;

		[SerializeField]
		private AnimationCurve motion;
		[SerializeField]
		private float speed;
		private float travelTime;

		public Vector3 StartPosition { get; set; }
		public Vector3 StartViewPoint { get; set; }

		public Vector3 EndPosition { get; set; }
		public Vector3 EndViewPoint { get; set; }

		public Camera StartCamera { get; set; }
		public Camera EndCamera { get; set; }

		private float startTime = -1;

		protected override void Initialize() {
			base.Initialize();
			Hide();
		}

		public void Start() {
		}

		public void Show(Transform startPosition, Vector3 endPosition, Camera startCamera, Camera endCamera) {
			Show(startPosition.position, endPosition, startCamera, endCamera);
		}

		public void Show(Vector3 startPosition, Vector3 endPosition, Camera startCamera, Camera endCamera) {
			ComputeRelativePositions(startPosition, endPosition, startCamera, endCamera);

			UpdatePosition(hand, StartPosition);

			UpdateArrowPosition();
			UpdateArrowRotation();

			content.SetActive(true);

			// Travel time is viewport distance over speed: from (0.2, 0.5) to (0.8, 0.5) the
			// distance is 0.6, so speed 0.3 gives 2 seconds.
			var distance = Vector3.Distance(StartViewPoint, EndViewPoint);

			startTime = Time.time;
			travelTime = distance / speed;
		}

		/// <summary>
		/// With a null camera the position is used as a tutorial-camera world point, and its view
		/// point is taken from the tutorial camera.
		/// </summary>
		private void ComputeRelativePositions(Vector3 startPosition, Vector3 endPosition, Camera startCamera, Camera endCamera) {
			StartCamera = startCamera;
			EndCamera = endCamera;
			if (startCamera != null) {
				StartViewPoint = startCamera.WorldToViewportPoint(startPosition);
				// Zeroing z keeps only the fraction of the screen, so the point lands at the same
				// screen spot for the tutorial camera whatever its depth was in the source camera.
				StartViewPoint = new Vector3(StartViewPoint.x, StartViewPoint.y, 0);
				startPosition = tutorialCamera.ViewportToWorldPoint(StartViewPoint);
			} else {
				StartViewPoint = tutorialCamera.WorldToViewportPoint(startPosition);
				StartViewPoint = new Vector3(StartViewPoint.x, StartViewPoint.y, 0);
			}

			if (endCamera != null) {
				EndViewPoint = endCamera.WorldToViewportPoint(endPosition);
				EndViewPoint = new Vector3(EndViewPoint.x, EndViewPoint.y, 0);
				endPosition = tutorialCamera.ViewportToWorldPoint(EndViewPoint);
			} else {
				EndViewPoint = tutorialCamera.WorldToViewportPoint(endPosition);
				EndViewPoint = new Vector3(EndViewPoint.x, EndViewPoint.y, 0);
			}

			StartPosition = startPosition;
			EndPosition = endPosition;
		}

		[UsedImplicitly]
		public void LateUpdate() {
			if (startTime >= 0) {
				// With timeAtStart 0.5, travelTime 2 and timeAtEnd 1, seconds 0 to 0.5 hold the
				// hand at the start with the Start flag, 0.5 to 2.5 move it, 2.5 to 3.5 set the
				// End flag, and after 3.5 the cycle restarts.
				var time = Time.time;

				// End of interaction
				if (time > startTime + timeAtStart + timeAtEnd + travelTime) {
					// Setting startTime to now, not -1, repeats the drag until Hide.
					startTime = Time.time;
					return;
				}
				// Start of interaction
				else if (time < startTime + timeAtStart) {
					UpdatePosition(hand, StartPosition);
					animator.SetBool("Start", true);
					animator.SetBool("End", false);
					return;
				}
				// End of interaction
				else if (time > startTime + timeAtStart + travelTime) {
					animator.SetBool("Start", false);
					animator.SetBool("End", true);
					return;
				}

				var start = StartViewPoint;
				var end = EndViewPoint;

				start = tutorialCamera.ViewportToWorldPoint(start);
				end = tutorialCamera.ViewportToWorldPoint(end);

				var elapsed = time - (startTime + timeAtStart);
				var f = elapsed / travelTime;

				var pos = Vector3.Lerp(start, end, motion.Evaluate(f));
				UpdatePosition(hand, pos);
			}
		}

		/// <summary>
		/// Only the arrow's length is set here. Each viewport point becomes a canvas coordinate
		/// centred on the canvas, x*w - w/2: on a 1000 by 600 canvas, (0.2, 0.5) and (0.8, 0.5)
		/// become (-300, 0) and (300, 0), giving a length of 600, capped at 1500.
		/// </summary>
		private void UpdateArrowPosition() {
			var start = StartViewPoint;
			var end = EndViewPoint;

			start = new Vector3(start.x * canvas.sizeDelta.x - canvas.sizeDelta.x * 0.5f, start.y * canvas.sizeDelta.y - canvas.sizeDelta.y * 0.5f);
			end = new Vector3(end.x * canvas.sizeDelta.x - canvas.sizeDelta.x * 0.5f, end.y * canvas.sizeDelta.y - canvas.sizeDelta.y * 0.5f);

			var distance = Vector2.Distance(start, end);
			var size = new Vector2(Mathf.Min(1500, distance), arrow.sizeDelta.y);

			arrow.sizeDelta = size;
		}

		/// <summary>
		/// The angle is atan2 of the world delta in degrees, so a rightward drag gives 0 and an
		/// upward one 90; the arrow is anchored at the end point.
		/// </summary>
		private void UpdateArrowRotation() {
			var e = EndPosition;
			var s = StartPosition;

			var dx = e.x - s.x;
			var dy = e.y - s.y;
			var angle = Mathf.Atan2(dy, dx) * 180f / Mathf.PI;

			UpdatePosition(arrow, EndPosition);
			arrow.localEulerAngles = new Vector3(0, 0, angle);
		}

		/// <summary>
		/// Sets the world position, then zeroes local z so the transform keeps the mapped x and y
		/// on its parent's plane.
		/// </summary>
		private static void UpdatePosition(Transform t, Vector3 position) {
			t.position = position;
			position = t.localPosition;
			t.localPosition = new Vector3(position.x, position.y, 0);
		}

		public void Hide() {
			StartPosition = Vector3.zero;
			EndPosition = Vector3.zero;
			StartCamera = null;
			EndCamera = null;
			if (!content.IsActive)
				return;
			content.SetActive(false);
			startTime = -1;
		}
	}
}
