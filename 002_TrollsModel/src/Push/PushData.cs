/*
 * Protobuf message with a push's source, its type and an upgrade name.
 */
using ProtoBuf;

namespace TrollsModel.Push
{
	[ProtoContract(SkipConstructor = true)]
	public class PushData {
		[ProtoMember(1)] public PushSource Source;

		[ProtoMember(2)] public PushType Type;

		[ProtoMember(3)] public string UpgradeName;
	}
}
