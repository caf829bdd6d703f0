using System;
using Brimedor.Village.UI;
using TrollsModel.Rules;
using UnityEngine;
using UnityEngine.UI;

namespace Brimedor.Preview {
	/// <summary>
	/// The slot icon of the spell or ultimate an upgrade rule names.
	/// </summary>
	[Serializable]
	public class SpellPreview : ContentPanel {
		#pragma warning disable 649
		[SerializeField]
		private Image icon;
		#pragma warning restore 649
		[NonSerialized]
		private UpgradeRule spell;

		public bool HasSpell {
			get { return spell != null; }
		}

		public void CreateSpell(UpgradeRule rule) {
			spell = rule;
			icon.sprite = SlotIcon.Get(SpellService.GetIconName(rule));
		}

		public void PutSpell() {
			spell = null;
			icon.sprite = null;
		}

		/// <summary>
		/// Full decolour greys the icon out, as for a spell not unlocked yet.
		/// </summary>
		public void SetDecolor(float decolorAmount) {
			icon.color = Color.Lerp(Color.white, Color.gray, decolorAmount);
		}
	}
}
