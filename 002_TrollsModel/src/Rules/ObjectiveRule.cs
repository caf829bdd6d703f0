/*
 * A named objective of an ObjectiveType with a column number.
 */
using ProtoBuf;

namespace TrollsModel.Rules
{
	[ProtoContract(SkipConstructor = true)]
	public class ObjectiveRule : INamedRule {
		[ProtoMember(1)] public string Name { get; set; }

		[ProtoMember(2)] public ObjectiveType Type;

		[ProtoMember(3)] public int Column;
	}
}
