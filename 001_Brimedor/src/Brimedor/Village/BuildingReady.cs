using System;
using System.Linq;
using Polyglot;
using TrollsModel.Rules;
using UnityEngine;
using UnityEngine.UI;

namespace Brimedor.Village {
	/// <summary>
	/// A village entity with nothing to do, such as an idle barracks.
	/// </summary>
	[Serializable]
	public class BuildingReady : CurrentUpgradeState {
		#pragma warning disable 0649
		[SerializeField]
		private LocalizedText title;
		[SerializeField]
		private Button button;
		#pragma warning restore 0649

		public UpgradeType UpgradeType { get; set; }

		public override void Initialize() {
			base.Initialize();

			// Enable button depending on if any entity of this type can be upgraded
			button.interactable = PlayerEntityService.RandomUpgradableEntityOfType(UpgradeType) != null;

			button.onClick.RemoveAllListeners();
			button.onClick.AddListener(OnClick);

			title.Key = "WAITING_FOR_ORDERS";
			UpdateSource(Rules.VillageEntities.Values.FirstOrDefault(entity => entity.UpgradeType == UpgradeType));
		}

		private void OnClick() {
			AvailableUpgradePanel.Instance.SelectRandomUpgradableEntityOfType(UpgradeType);
		}
	}
}
