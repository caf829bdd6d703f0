/*
 * Describes one setup entry for an IGridAreaSetupRule: a unit name, its Level and Count, corner
 * coordinates X0,Y0 and X1,Y1, grid alignment and a HealthPercent, all read through protobuf-net.
 */
using ProtoBuf;

namespace TrollsModel.Rules
{
	[ProtoContract(SkipConstructor = true)]
	public class UnitSetupRule : IGridAreaSetupRule {
		[ProtoMember(1)] public string Unit { get; set; }

		[ProtoMember(2)] public int Level { get; set; }

		[ProtoMember(3)] public int Count { get; set; }

		[ProtoMember(4)] public int X0 { get; set; }

		[ProtoMember(5)] public int Y0 { get; set; }

		[ProtoMember(6)] public int X1 { get; set; }

		[ProtoMember(7)] public int Y1 { get; set; }

		[ProtoMember(8)] public bool AlignToGrid { get; set; }

		[ProtoMember(9)] public float HealthPercent;
	}
}
