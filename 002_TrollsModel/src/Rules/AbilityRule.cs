/*
 * Protobuf definition of one ability: its logic name, targeting, effect lists for the main, cast
 * and finish phases, two conditions, and timing and bonus values. Tags 1 to 24 identify the fields
 * in stored data, so renumbering a member breaks data that is already encoded. Because of
 * SkipConstructor, lists and nested rules left out of the data stay null.
 */
using System.Collections.Generic;
using ProtoBuf;

namespace TrollsModel.Rules
{
	[ProtoContract(SkipConstructor = true)]
	public class AbilityRule : INamedRule, ITargetingRule {
		/// <summary>
		/// When this rule sits in a RuleDictionary, an empty Name is filled from its key.
		/// </summary>
		[ProtoMember(1)] public string Name { get; set; }

		[ProtoMember(2)] public string Logic;

		[ProtoMember(3)] public TargetingRule Targeting { get; set; }

		[ProtoMember(4)] public List<ApplyEffectRule> Effects;

		[ProtoMember(5)] public List<ApplyEffectRule> OnCast;

		[ProtoMember(6)] public List<ApplyEffectRule> OnFinished;

		[ProtoMember(7)] public AbilityConditionRule Condition;

		[ProtoMember(8)] public AbilityConditionRule While;

		[ProtoMember(9)] public float Cooldown;

		[ProtoMember(10)] public float InitCooldown;

		[ProtoMember(11)] public float CastTime;

		[ProtoMember(12)] public float FinishTime;

		[ProtoMember(13)] public float Duration;

		[ProtoMember(14)] public float ChargeUp;

		[ProtoMember(15)] public float Chance;

		[ProtoMember(16)] public bool Continuous;

		[ProtoMember(17)] public int ContinuousTickCount;

		[ProtoMember(18)] public float ContinuousTickDuration;

		[ProtoMember(19)] public int MultiAction;

		[ProtoMember(20)] public float AttackSpeedBonus;

		[ProtoMember(21)] public float MoveSpeedBonus;

		[ProtoMember(22)] public float LeapHeight;

		[ProtoMember(23)] public Death Death;

		[ProtoMember(24)] public AbilityParametersSwapLaneRule SwapLaneParameters;
	}
}
