/*
 * Pairs a unit name with the AttachmentPoint it is attached at.
 */
using ProtoBuf;

namespace TrollsModel.Rules
{
	[ProtoContract(SkipConstructor = true)]
	public class AttachedUnitRule {
		[ProtoMember(1)] public string Unit;

		[ProtoMember(2)] public AttachmentPoint AttachmentPoint;
	}
}
