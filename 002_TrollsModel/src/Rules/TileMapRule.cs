/*
 * A named list of UnitSetupRule entries, as a protobuf message.
 */
using System.Collections.Generic;
using ProtoBuf;

namespace TrollsModel.Rules
{
	[ProtoContract(SkipConstructor = true)]
	public class TileMapRule : INamedRule {
		[ProtoMember(1)] public string Name { get; set; }

		[ProtoMember(2)] public List<UnitSetupRule> Units;
	}
}
