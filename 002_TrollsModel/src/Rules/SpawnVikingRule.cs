/*
 * A named viking spawn with minimum and maximum X and Y offsets, as a protobuf message.
 */
using ProtoBuf;

namespace TrollsModel.Rules
{
	[ProtoContract(SkipConstructor = true)]
	public class SpawnVikingRule : INamedRule {
		[ProtoMember(1)] public string Name { get; set; }

		[ProtoMember(2)] public float MinXOffset;

		[ProtoMember(3)] public float MaxXOffset;

		[ProtoMember(4)] public float MinYOffset;

		[ProtoMember(5)] public float MaxYOffset;
	}
}
