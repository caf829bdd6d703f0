/*
 * Protobuf definition of a heal step: its delay, targeting and heal amount. Type is fixed at
 * RuleType.Heal and is not serialized.
 */
using ProtoBuf;

namespace TrollsModel.Rules
{
	[ProtoContract(SkipConstructor = true)]
	public class ApplyHealRule : ITimedRule, ITargetingRule {
		[ProtoMember(1)] public bool Enabled;

		[ProtoMember(2)] public float Delay { get; set; }

		[ProtoMember(3)] public TargetingRule Targeting { get; set; }

		[ProtoMember(4)] public int Heal;

		public RuleType Type { get { return RuleType.Heal; } }
	}
}
