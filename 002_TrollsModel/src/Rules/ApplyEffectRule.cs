/*
 * Protobuf bundle of effects applied under one targeting and chance: visuals, attacks, buffs,
 * heals, knockbacks, spawns, an AI name and a death setting.
 */
using System.Collections.Generic;
using ProtoBuf;

namespace TrollsModel.Rules
{
	[ProtoContract(SkipConstructor = true)]
	public class ApplyEffectRule : ITargetingRule, IChanceRule {
		[ProtoMember(1)] public bool Enabled;

		[ProtoMember(2)] public TargetingRule Targeting { get; set; }

		[ProtoMember(3)] public float Chance { get; set; }

		/// <summary>
		/// Unlike the float Duration in ApplyBuffRule and ApplyKnockbackRule, this Duration is a
		/// nested DurationRule.
		/// </summary>
		[ProtoMember(4)] public DurationRule Duration;

		[ProtoMember(5)] public List<FxRule> Fx;

		[ProtoMember(6)] public List<ApplyAttackRule> Attacks;

		[ProtoMember(7)] public List<ApplyBuffRule> Buffs;

		[ProtoMember(8)] public List<ApplyHealRule> Heals;

		[ProtoMember(9)] public List<ApplyKnockbackRule> Knockbacks;

		[ProtoMember(10)] public List<ApplySpawnRule> Spawns;

		[ProtoMember(11)] public string AI;

		[ProtoMember(12)] public Death Death;
	}
}
