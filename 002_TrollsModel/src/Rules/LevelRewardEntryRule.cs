/*
 * Gold reward and supply cost for one power level.
 */
using ProtoBuf;

namespace TrollsModel.Rules
{
	[ProtoContract(SkipConstructor = true)]
	public class LevelRewardEntryRule {
		[ProtoMember(1)] public int PowerLevel;

		[ProtoMember(2)] public int GoldReward;

		[ProtoMember(3)] public int SupplyCost;
	}
}
