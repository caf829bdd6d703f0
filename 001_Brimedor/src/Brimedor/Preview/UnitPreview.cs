using System;
using TrollsModel.Rules;

namespace Brimedor.Preview {
	/// <summary>
	/// A pooled model of the unit an upgrade rule names, shown in the preview's content.
	/// </summary>
	[Serializable]
	public class UnitPreview : ContentPanel {
		[NonSerialized]
		private UnitRule unitRule;
		[NonSerialized]
		private UnitSettings unit;

		public bool HasUnit {
			get { return unit != null; }
		}

		public IAlpha MaterialEffect {
			get { return unit != null ? unit.MaterialEffect : null; }
		}

		/// <summary>
		/// The previous model goes back to the pool first, so a preview never holds two.
		/// </summary>
		public void CreateUnit(UpgradeRule rule) {
			PutUnit();
			unitRule = UnitService.GetRule(rule);
			if (unitRule != null) {
				unit = PoolService.Get(unitRule, Transform);
			}
		}

		public void PutUnit() {
			if (unit != null) {
				PoolService.Put(unitRule, unit);
				unit = null;
			}
		}

		public void Celebrate() {
			if (unit != null) {
				unit.Celebrate(0);
			}
		}

		public void SetDecolor(float decolorAmount) {
			if (unit != null) {
				unit.MaterialEffect.SetDecolor(decolorAmount);
			}
		}

		public void SetAlpha(float alpha) {
			if (unit != null) {
				unit.MaterialEffect.Alpha = alpha;
			}
		}
	}
}
