using System;
using System.Collections;
using UnityEngine;
using UnityEngine.UI;

namespace Brimedor.Village
{
	/// <summary>
	/// Scrolls the village view to each entity selected, then tells EntityScrolledTo.
	/// </summary>
	public class VillageCameraPanel : Singleton<VillageCameraPanel>
	{
		[SerializeField]
		private ScrollRect scrollRect;

		[SerializeField]
		private float scrollTime = 0.5f;

		public Action<VillageEntity> EntityScrolledTo { get; set; }

		protected override void Initialize()
		{
			VillageEntityPanel.Instance.AddSelectionChanged(SelectionChanged);
		}

		private void SelectionChanged(VillageEntity old, VillageEntity selected)
		{
			if (selected != null)
			{
				StopAllCoroutines();
				StartCoroutine(ScrollTo(selected));
			}
		}

		/// <summary>
		/// Moves the content so the entity ends up at the viewport's pivot.
		/// </summary>
		private IEnumerator ScrollTo(VillageEntity entity)
		{
			if (scrollRect != null)
			{
				scrollRect.StopMovement();
				RectTransform content = scrollRect.content;
				Vector2 start = content.anchoredPosition;
				Vector2 target = start - (Vector2)scrollRect.viewport.InverseTransformPoint(entity.Transform.position);
				for (float time = 0; time < scrollTime; time += Time.deltaTime)
				{
					content.anchoredPosition = Vector2.Lerp(start, target, time / scrollTime);
					yield return null;
				}
				content.anchoredPosition = target;
			}

			if (EntityScrolledTo != null)
				EntityScrolledTo(entity);
		}
	}
}
