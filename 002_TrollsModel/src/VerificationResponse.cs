/*
 * Carries a validity flag and a message over protobuf-net, printed as {IsValid=True, Message=...}.
 */
using System.Text;
using ProtoBuf;

namespace TrollsModel
{
	[ProtoContract(SkipConstructor = true)]
	public class VerificationResponse {
		[ProtoMember(1)]
		public bool IsValid;

		[ProtoMember(2)]
		public string Message;

		public override string ToString() {
			var sb = new StringBuilder();
			sb.Append("{IsValid=").Append(IsValid);
			sb.Append(", Message=").Append(Message);
			sb.Append("}");
			return sb.ToString();
		}
	}
}
