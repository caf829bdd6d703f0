/*
 * Plays a one-shot move of a cloned prefab from a start point to an end point over the tutorial
 * view. Show clones the prefab under the content panel, maps both points through
 * ComputeRelativePositions, places the clone at the start and starts the timer. LateUpdate holds
 * the clone at the start, moves it along the motion curve, holds it again, and then stops and
 * clears IsActive. Hide resets the state and destroys the clone.
 */
using JetBrains.Annotations;
using UnityEngine;

namespace Brimedor.Tutorial {
	public class TutorialPrefabMove : Singleton<TutorialPrefabMove> {
		[SerializeField]
		private GameObject debugPrefab;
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
		private float timeAtStart;
		[SerializeField]
		private float timeAtEnd;

		[SerializeField]
		private AnimationCurve motion;
		[SerializeField]
		private float speed;
		private float travelTime;

		public Transform PrefabClone { get; set; }

		public bool IsActive { get; set; }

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

		[UsedImplicitly]
		public void Start() {
		}

		public void Show(GameObject prefab, Transform startPosition, Vector3 endPosition, Camera startCamera, Camera endCamera) {
			Show(prefab, startPosition.position, endPosition, startCamera, endCamera);
		}

		public void Show(GameObject prefab, Vector3 startPosition, Vector3 endPosition, Camera startCamera, Camera endCamera) {
			IsActive = true;
			var prefabClone = Instantiate(prefab);
			var root = prefabClone.transform;
			// Parenting with worldPositionStays false and resetting to unit scale puts the clone
			// in the content panel's space.
			root.SetParent(content.Content.transform, false);
			root.localScale = Vector3.one;
			PrefabClone = root;

			ComputeRelativePositions(startPosition, endPosition, startCamera, endCamera);

			UpdatePosition(PrefabClone, StartPosition);

			content.SetActive(true);

			// Travel time is viewport distance over speed, e.g. 0.6 at speed 0.3 gives 2 seconds.
			var distance = Vector3.Distance(StartViewPoint, EndViewPoint);

			startTime = Time.time;
			travelTime = distance / speed;
		}

		private void ComputeRelativePositions(Vector3 startPosition, Vector3 endPosition, Camera startCamera, Camera endCamera) {
			StartCamera = startCamera;
			EndCamera = endCamera;
			// With a source camera the point is reduced to a flat viewport point and projected
			// again by the tutorial camera; without one the position is taken as a tutorial-camera
			// world point already.
			if (startCamera != null) {
				StartViewPoint = startCamera.WorldToViewportPoint(startPosition);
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
				// With timeAtStart 0.5, travelTime 2 and timeAtEnd 1, the clone waits at the start
				// until 0.5, moves until 2.5 and stays until 3.5. The run then ends with startTime
				// -1 and IsActive false and, unlike the hand drag, does not repeat.
				var time = Time.time;

				// End of interaction
				if (time > startTime + timeAtStart + timeAtEnd + travelTime) {
					startTime = -1;
					IsActive = false;
					return;
				}
				// Start of interaction
				else if (time < startTime + timeAtStart) {
					UpdatePosition(PrefabClone, StartPosition);
					return;
				}
				// End of interaction
				else if (time > startTime + timeAtStart + travelTime) {
					// The clone is not moved during the end hold, so it stays where the last
					// motion frame put it.
					return;
				}

				var start = StartViewPoint;
				var end = EndViewPoint;

				start = tutorialCamera.ViewportToWorldPoint(start);
				end = tutorialCamera.ViewportToWorldPoint(end);

				var elapsed = time - (startTime + timeAtStart);
				var f = elapsed / travelTime;

				var pos = Vector3.Lerp(start, end, motion.Evaluate(f));
				UpdatePosition(PrefabClone, pos);
			}
		}

		/// <summary>
		/// Sets the world position, then zeroes local z so the clone stays on the content's plane.
		/// </summary>
		private static void UpdatePosition(Transform t, Vector3 position) {
			t.position = position;
			position = t.localPosition;
			t.localPosition = new Vector3(position.x, position.y, 0);
		}

		/// <summary>
		/// Clears IsActive and the points, and destroys the clone's GameObject when there is one.
		/// </summary>
		public void Hide() {
			IsActive = false;
			StartPosition = Vector3.zero;
			EndPosition = Vector3.zero;
			StartCamera = null;
			EndCamera = null;
			if (PrefabClone != null)
				Destroy(PrefabClone.gameObject);
			if (!content.IsActive)
				return;
			if (content != null)
				content.SetActive(false);
			startTime = -1;
		}
	}
}
