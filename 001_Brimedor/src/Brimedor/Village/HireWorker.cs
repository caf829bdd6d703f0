using System;
using Polyglot;
using UnityEngine;
using UnityEngine.UI;

namespace Brimedor.Village {
	/// <summary>
	/// The last entry of the current upgrades: opens the worker shop.
	/// </summary>
	[Serializable]
	public class HireWorker : CurrentUpgradeState {
		#pragma warning disable 0649
		[SerializeField]
		private LocalizedText title;
		[SerializeField]
		private Button button;
		#pragma warning restore 0649

		public override void Initialize() {
			base.Initialize();
			button.onClick.RemoveAllListeners();
			button.onClick.AddListener(OnClick);
			title.Key = "HIRE_WORKER";
			UpdateSource(null);
		}

		private void OnClick() {
			AvailableUpgradePanel.Instance.LoadWorkerShop();
		}
	}
}
