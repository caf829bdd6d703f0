using ProtoBuf;

namespace TrollsModel
{
	/// <summary>
	/// Absent fields read as 0 or null, since no constructor runs on load.
	/// </summary>
	[ProtoContract(SkipConstructor = true)]
	public class IOSVerificationRequest {
		[ProtoMember(1)] public int Version;

		[ProtoMember(2)] public string PlayerId;

		[ProtoMember(3)] public string RawReceipt;

		[ProtoMember(4)] public string ProductId;
	}
}
