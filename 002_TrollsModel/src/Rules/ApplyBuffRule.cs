/*
 * Protobuf definition of applying or removing a named buff, with delay, targeting, condition,
 * chance, duration and a flat shield bonus.
 */
using ProtoBuf;

namespace TrollsModel.Rules
{
	[ProtoContract(SkipConstructor = true)]
	public class ApplyBuffRule : ITimedRule, ITargetingRule, IChanceRule {
		[ProtoMember(1)] public bool Enabled;

		[ProtoMember(2)] public float Delay { get; set; }

		[ProtoMember(3)] public TargetingRule Targeting { get; set; }

		[ProtoMember(4)] public string Buff;

		[ProtoMember(5)] public BuffConditionRule BuffCondition;

		[ProtoMember(6)] public float Chance { get; set; }

		[ProtoMember(7)] public float Duration;

		[ProtoMember(8)] public int FlatShieldBonus;

		[ProtoMember(9)] public bool Remove;

		/// <summary>
		/// Fixed at RuleType.Buff and kept out of the serialized data.
		/// </summary>
		public RuleType Type { get { return RuleType.Buff; } }
	}
}
