/*
 * Protobuf message carrying a single Gold amount, which is zero when absent.
 */
using ProtoBuf;

namespace TrollsModel
{
	[ProtoContract(SkipConstructor = true)]
	public class PromoCodeResponse {
		[ProtoMember(1)] public int Gold;
	}
}
