/*
 * A Count paired with the PowerLevel it applies to.
 */
using ProtoBuf;

namespace TrollsModel.Rules
{
	[ProtoContract(SkipConstructor = true)]
	public class EnemyDistributionRule : IPowerLevelFilter {
		[ProtoMember(1)] public int PowerLevel { get; set; }

		[ProtoMember(2)] public int Count;
	}
}
