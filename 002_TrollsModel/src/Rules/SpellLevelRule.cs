/*
 * One spell level: effects, targeting, gem and mojo costs, recharge times, upgraded entity name,
 * upgrades and stats.
 */
using System.Collections.Generic;
using ProtoBuf;

namespace TrollsModel.Rules
{
	[ProtoContract(SkipConstructor = true)]
	public class SpellLevelRule : IIndexedRule, INamedRule, IPlayerEntityRule, ILevelUpgradeRule, ITargetingRule {
		[ProtoMember(1)] public string Name { get; set; }

		/// <summary>
		/// When the owning SpellRule is post processed as a container, a zero Index becomes the
		/// level's list position and an empty Name takes the spell's name.
		/// </summary>
		[ProtoMember(2)] public int Index { get; set; }

		[ProtoMember(3)] public List<ApplyEffectRule> Effects;

		[ProtoMember(4)] public TargetingRule Targeting { get; set; }

		[ProtoMember(5)] public int GemCost { get; set; }

		[ProtoMember(6)] public int MojoCost { get; set; }

		[ProtoMember(7)] public int InitialRechargeTime { get; set; }

		[ProtoMember(8)] public int RechargeTime { get; set; }

		[ProtoMember(9)] public string UpgradedEntityName;

		[ProtoMember(10)] public List<LevelUpgradeRule> Upgrades { get; set; }

		[ProtoMember(11)] public List<LevelStatRule> Stats { get; set; }
	}
}
