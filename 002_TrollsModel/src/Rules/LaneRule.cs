using ProtoBuf;

namespace TrollsModel.Rules
{
	[ProtoContract(SkipConstructor = true)]
	public class LaneRule : INamedRule {
		[ProtoMember(1)] public string Name { get; set; }

		[ProtoMember(2)] public int MinRow;

		[ProtoMember(3)] public int MaxRow;

		[ProtoMember(4)] public int MinColumn;

		[ProtoMember(5)] public int MaxColumn;

		/// <summary>Both bounds are inclusive: x is the column, y the row.</summary>
		public bool Contains(int x, int y) {
			return MinColumn <= x && x <= MaxColumn && MinRow <= y && y <= MaxRow;
		}
	}
}
