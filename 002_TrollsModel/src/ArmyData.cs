using System.Collections.Generic;
using ProtoBuf;
using TrollsModel.Rules;

namespace TrollsModel
{
	/// <summary>
	/// The saved army selection of one ArmyRule (Name is the rule's name): the entity names per slot,
	/// an empty slot holding "" (protobuf lists cannot hold null).
	/// </summary>
	[ProtoContract(SkipConstructor = true)]
	public class ArmyData {
		[ProtoMember(1)] public string Name;

		[ProtoMember(2)] public List<string> Units;

		[ProtoMember(3)] public List<string> Spells;

		[ProtoMember(4)] public List<string> Ultimates;

		/// <summary>
		/// Gives each list the rule's number of slots and fills empty slots, in order, with the
		/// given candidates (those not yet selected).
		/// </summary>
		public void Initialize(ArmyRule army, List<UnitRule> units, List<SpellRule> spells, List<SpellRule> ultimates) {
			Units = Fill(Units, army.MaxUnits, units.ConvertAll(rule => rule.Name));
			Spells = Fill(Spells, army.MaxSpells, spells.ConvertAll(rule => rule.Name));
			Ultimates = Fill(Ultimates, army.MaxUltimates, ultimates.ConvertAll(rule => rule.Name));
		}

		private static List<string> Fill(List<string> slots, int count, List<string> candidates) {
			if (slots == null) slots = new List<string>(count);
			while (slots.Count < count) slots.Add(string.Empty);
			int next = 0;
			for (int i = 0; i < count && next < candidates.Count; i++) {
				if (string.IsNullOrEmpty(slots[i])) slots[i] = candidates[next++];
			}
			return slots;
		}

		/// <summary>The entity in the slot of the type's list, or null for a slot out of range.</summary>
		public string GetEntityName(int index, UpgradeType type) {
			List<string> slots = Slots(type);
			return slots != null && index >= 0 && index < slots.Count ? slots[index] : null;
		}

		/// <summary>The slot holding the rule's entity, or -1.</summary>
		public int GetRuleIndex(UpgradeRule rule) {
			List<string> slots = Slots(rule.Type);
			return slots != null ? slots.IndexOf(rule.UpgradedEntityName) : -1;
		}

		private List<string> Slots(UpgradeType type) {
			switch (type) {
				case UpgradeType.Spell: return Spells;
				case UpgradeType.Ultimate: return Ultimates;
				default: return Units;
			}
		}
	}
}
