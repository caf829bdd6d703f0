/*
 * Named mojo settings: a starting amount, an amount per second and a disable flag.
 */
using ProtoBuf;

namespace TrollsModel.Rules
{
	[ProtoContract(SkipConstructor = true)]
	public class ResourceRule : INamedRule {
		[ProtoMember(1)] public string Name { get; set; }

		[ProtoMember(2)] public int MojoAtLevelStart;

		[ProtoMember(3)] public float MojoPerSecond;

		[ProtoMember(4)] public bool MojoDisabled;
	}
}
