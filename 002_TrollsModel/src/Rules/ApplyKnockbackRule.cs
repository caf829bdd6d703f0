/*
 * Protobuf definition of a knockback step with delay, targeting, chance, distance, duration and
 * height.
 */
using ProtoBuf;

namespace TrollsModel.Rules
{
	[ProtoContract(SkipConstructor = true)]
	public class ApplyKnockbackRule : ITimedRule, ITargetingRule, IChanceRule {
		[ProtoMember(1)] public bool Enabled;

		[ProtoMember(2)] public float Delay { get; set; }

		[ProtoMember(3)] public TargetingRule Targeting { get; set; }

		[ProtoMember(4)] public float Chance { get; set; }

		[ProtoMember(5)] public float Distance;

		[ProtoMember(6)] public float Duration;

		[ProtoMember(7)] public float Height;

		/// <summary>
		/// Computed as RuleType.Knockback, so it is not serialized.
		/// </summary>
		public RuleType Type { get { return RuleType.Knockback; } }
	}
}
