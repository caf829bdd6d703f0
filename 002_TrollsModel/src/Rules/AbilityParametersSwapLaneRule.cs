/*
 * Protobuf settings for swapping lanes: a mode, lane bounds and a target column.
 */
using ProtoBuf;

namespace TrollsModel.Rules
{
	[ProtoContract(SkipConstructor = true)]
	public class AbilityParametersSwapLaneRule {
		/// <summary>
		/// The mode is stored by number, and an absent Mode decodes as NextLane.
		/// </summary>
		public enum AbilityParametersSwapLaneMode {
			NextLane,
			RandomLane,
			FindTarget,
		}

		[ProtoMember(1)] public AbilityParametersSwapLaneMode Mode;

		[ProtoMember(2)] public int MinLane;

		[ProtoMember(3)] public int MaxLane;

		[ProtoMember(4)] public int TargetColumn;
	}
}
