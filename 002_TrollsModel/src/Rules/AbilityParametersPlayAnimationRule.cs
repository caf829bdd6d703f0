/*
 * Protobuf contract with no members, so every instance encodes as empty.
 */
using ProtoBuf;

namespace TrollsModel.Rules
{
	[ProtoContract(SkipConstructor = true)]
	public class AbilityParametersPlayAnimationRule {
	}
}
