/*
 * Protobuf definition of how targets are picked: mode, selection, side and categories, an area of
 * width, height and front and back range, centering, row and column locks, ground targeting,
 * reservation and repeat checks, and visual flags.
 */
using System.Collections.Generic;
using ProtoBuf;

namespace TrollsModel.Rules
{
	[ProtoContract(SkipConstructor = true)]
	public class TargetingRule {
		[ProtoMember(1)] public TargetingType Mode;

		[ProtoMember(2)] public TargetingSelectionType Selection;

		[ProtoMember(3)] public UnitSideTargeting Side;

		[ProtoMember(4)] public List<string> Categories;

		[ProtoMember(5)] public float Width;

		/// <summary>
		/// Height is an int, while Width and the two ranges are floats.
		/// </summary>
		[ProtoMember(6)] public int Height;

		[ProtoMember(7)] public float FrontRange;

		[ProtoMember(8)] public float BackRange;

		[ProtoMember(9)] public RelativeTargetingType CenterAt;

		[ProtoMember(10)] public bool RowLock;

		[ProtoMember(11)] public bool ColumnLock;

		[ProtoMember(12)] public bool GroundTarget;

		[ProtoMember(13)] public bool CheckReserved;

		[ProtoMember(14)] public bool SkipPreviousTargets;

		[ProtoMember(15)] public TargetingFlag VisualFlags;

		/// <summary>The effect shown while the player aims.</summary>
		[ProtoMember(16)] public FxRule Fx;
	}
}
