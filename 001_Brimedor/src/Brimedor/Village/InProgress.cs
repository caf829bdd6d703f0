using System;
using Polyglot;
using UnityEngine;

namespace Brimedor.Village {
	/// <summary>
	/// An upgrade being worked on: its progress and a speed-up button.
	/// </summary>
	[Serializable]
	public class InProgress : CurrentUpgradeState {
		#pragma warning disable 0649
		[SerializeField]
		private LocalizedText title;
		[SerializeField]
		private ProgressSlider progressSlider;
		[SerializeField]
		private CurrencyButtonContent speedUpButton;
		#pragma warning restore 0649

		public TrollsModel.VillageEntityRule VillageEntityRule { get; set; }
		public Upgrade Upgrade { get; set; }

		public override void Initialize() {
			base.Initialize();
			title.Key = Upgrade.NameLocalizationKey;
			speedUpButton.SetListener(OnSpeedUpClick);
			UpdateSource(VillageEntityRule);
			LateUpdate();
		}

		public void LateUpdate() {
			if (Upgrade == null) {
				return;
			}
			progressSlider.UpdateUpgrade(Upgrade);
			speedUpButton.UpdateButton(Upgrade);
		}

		private void OnSpeedUpClick() {
			Sound.Instance.PlayClick();
			var upgrade = Upgrade;
			SpeedUpIfWeCanAfford(upgrade, () => AvailableUpgradePanel.Instance.SelectAndCollect(upgrade));
		}

		/// <summary>
		/// Pays the gems to finish the upgrade now and collects it, then runs done; without the gems
		/// the can't-afford popup offers to get them and then does the same.
		/// </summary>
		public static void SpeedUpIfWeCanAfford(Upgrade upgrade, Action done) {
			var cost = Upgrades.Instance.UpgradeCost(upgrade);
			if (cost.CanAfford()) {
				Upgrades.Instance.SpeedUpUpgrade(upgrade, done);
			}
			else {
				Singleton<PopupService>.Instance.ShowCantAffordPopup(cost, () => Upgrades.Instance.SpeedUpUpgrade(upgrade, done));
			}
		}
	}
}
