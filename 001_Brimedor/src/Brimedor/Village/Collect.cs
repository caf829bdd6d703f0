/*
 * Displays a finished upgrade by its name key and the entity that did the work; a click asks the
 * available-upgrade panel to select and collect it.
 */
using System;
using Polyglot;
using UnityEngine;
using UnityEngine.UI;

namespace Brimedor.Village {
	/// <summary>
	/// A finished upgrade waiting to be collected.
	/// </summary>
	[Serializable]
	public class Collect : CurrentUpgradeState {
		#pragma warning disable 0649
		[SerializeField]
		private LocalizedText title;
		[SerializeField]
		private Button button;
		#pragma warning restore 0649

		public TrollsModel.VillageEntityRule VillageEntityRule { get; set; }
		public Upgrade Upgrade { get; set; }

		/// <summary>
		/// Set Upgrade first, since its name key is read here. Clearing listeners keeps repeated
		/// calls from stacking handlers.
		/// </summary>
		public override void Initialize() {
			base.Initialize();
			title.Key = Upgrade.NameLocalizationKey;
			button.onClick.RemoveAllListeners();
			button.onClick.AddListener(OnClick);
			UpdateSource(VillageEntityRule);
		}

		private void OnClick() {
			AvailableUpgradePanel.Instance.SelectAndCollect(Upgrade);
		}
	}
}
