/*
 * Base for per-building debug labels. Each frame it checks that the building and its upgrade
 * exist. Then it shows or hides the content from IsRendering and, when shown, writes the text from
 * the subclass's UpdateText into Label. Subclasses may add conditions to IsRendering but should
 * keep the base result.
 */
using JetBrains.Annotations;
using Brimedor.Village;
using UnityEngine;
using UnityEngine.UI;

namespace Brimedor.Debug {
	public abstract class DebugVillageText : BehaviourExt {
		[SerializeField]
		private GameObject content;
		public GameObject Content { get { return content; } set { content = value; } } 

		[SerializeField]
		private Text label;
		public Text Label { get { return label; } set { label = value; } } 

		public VillageBuildingEntity VillageBuildingEntity { get; set; }

		[UsedImplicitly]
		public void Update() {
			if (VillageBuildingEntity == null)
				return;

			if (VillageBuildingEntity.Upgrade == null)
				return;

			// The frame's check runs before any text is built, so a hidden label never calls
			// UpdateText.
			var isRendering = IsRendering(VillageBuildingEntity);

			if (Content != null)
				Content.SetActive(isRendering);
			if (isRendering == false)
				return;

			Label.text = UpdateText(VillageBuildingEntity);
		}

		protected abstract string UpdateText(VillageBuildingEntity entity);

		protected virtual bool IsRendering(VillageBuildingEntity entity) {
			// By default every label follows the single VillageBuildingInfo debug setting.
			return Singleton<DebugSettings>.Instance.VillageBuildingInfo;
		}
	}
}
