/*
 * Protobuf definition of one attack step: its delay, targeting, damage and attack type, instant
 * kill, effects, trigger flags, and the rules for hit and damage.
 */
using System.Collections.Generic;
using ProtoBuf;

namespace TrollsModel.Rules
{
	[ProtoContract(SkipConstructor = true)]
	public class ApplyAttackRule : ITimedRule, ITargetingRule {
		[ProtoMember(1)] public bool Enabled;

		[ProtoMember(2)] public float Delay { get; set; }

		[ProtoMember(3)] public TargetingRule Targeting { get; set; }

		[ProtoMember(4)] public int Damage;

		[ProtoMember(5)] public AttackType AttackType;

		[ProtoMember(6)] public bool InstaKill;

		[ProtoMember(7)] public List<FxRule> Fx;

		[ProtoMember(8)] public bool TriggerInjured;

		[ProtoMember(9)] public bool TriggerMeleeReflect;

		[ProtoMember(10)] public OnAttackRule OnHit;

		[ProtoMember(11)] public OnAttackRule OnDamage;

		[ProtoMember(12)] public List<string> Categories;

		/// <summary>
		/// This property is computed rather than a ProtoMember, so it is not serialized and always
		/// returns RuleType.Attack.
		/// </summary>
		public RuleType Type { get { return RuleType.Attack; } }
	}
}
