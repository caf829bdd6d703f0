/*
 * Protobuf values of an enemy unit level: cost, mojo reward and a lane range.
 */
using ProtoBuf;

namespace TrollsModel.Rules
{
	[ProtoContract(SkipConstructor = true)]
	public class EnemyUnitLevelRule {
		[ProtoMember(1)] public int Cost;

		[ProtoMember(2)] public int MojoReward;

		[ProtoMember(3)] public int MinLane;

		[ProtoMember(4)] public int MaxLane;
	}
}
