/*
 * A debug-only overlay service that puts pooled status-bar objects over units and tracks each bar
 * by its unit. The bar's own DebugStatusbar component then keeps its text and position current.
 * Every method carries Conditional("DEBUG"), so the compiler drops calls to them unless the DEBUG
 * symbol is defined.
 */
using System.Diagnostics;
using UnityEngine;

namespace Brimedor.Debug {
	public class DebugGameOverlay : ServiceSingleton<DebugGameOverlay> {
		[SerializeField] private GameObject statusbarPrefab;
		[SerializeField] private GameObject abilitybarPrefab;
		[SerializeField] private Transform parent;

		private readonly System.Collections.Generic.Dictionary<Unit, GameObject> statusbars =
			new System.Collections.Generic.Dictionary<Unit, GameObject>();

		private readonly System.Collections.Generic.Dictionary<Ability, GameObject> abilitybars =
			new System.Collections.Generic.Dictionary<Ability, GameObject>();

		[Conditional("DEBUG")]
		public void AddUnit(Unit unit) {
		}

		[Conditional("DEBUG")]
		public void AddAbility(Ability ability) {
		}

		[Conditional("DEBUG")]
		private void AddStatusbar(Unit unit) {
			// The spawn point is the unit's position plus its status-bar point, converted into the
			// parent's local space because the pool places the object under that parent.
			var bar = PoolService.Get(statusbarPrefab, parent,
				parent.InverseTransformPoint(unit.Position + (Vector2)unit.StatusbarPoint.position),
				Quaternion.identity, Vector3.one);

			var statusbar = bar.GetComponent<DebugStatusbar>();
			if (statusbar == null) {
				Log.ErrorNullRef("Debug", "Statusbar", this);
				return;
			}
			statusbar.Unit = unit;
			// Dictionary.Add throws when the unit already has an entry, so a unit can hold only
			// one bar here.
			statusbars.Add(unit, bar);
		}

		[Conditional("DEBUG")]
		public void RemoveUnit(Unit unit) {
		}

		[Conditional("DEBUG")]
		public void RemoveAbility(Ability ability) {
		}
	}
}
