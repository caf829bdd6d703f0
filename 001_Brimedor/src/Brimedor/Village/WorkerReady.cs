/*
 * Worker-idle panel: titles itself as waiting for orders and offers a button that jumps to a
 * random upgradable building.
 */
using System;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;
using Polyglot;
using TrollsModel.Rules;

namespace Brimedor.Village {
	[Serializable]
	public class WorkerReady : CurrentUpgradeState {
		#pragma warning disable 0649
		[SerializeField]
		private LocalizedText title;
		[SerializeField]
		private Button button;
		#pragma warning restore 0649

		public override void Initialize() {
			base.Initialize();

			// Enable button depending on if any building can be upgraded
			button.interactable = PlayerEntityService.RandomUpgradableEntityOfType(UpgradeType.Building) != null;
			
			// Cleared first so that repeated Initialize calls do not stack OnClick handlers.
			button.onClick.RemoveAllListeners();
			button.onClick.AddListener(OnClick);
			
			title.Key = "WAITING_FOR_ORDERS";
			UpdateSource(null);
		}

		private void OnClick() {
			AvailableUpgradePanel.Instance.SelectRandomUpgradableEntityOfType(UpgradeType.Building);
		}
	}
}
