/*
 * Carries one app request, such as an invite, as a protobuf-net message; an unset Type reads as
 * Unknown, which is zero.
 */
using ProtoBuf;

namespace TrollsModel
{
		[ProtoContract(SkipConstructor = true)]
		public class AppRequestData
		{
				public enum AppRequestType
				{
						Unknown,
						Invite,
				}

				[ProtoMember(1)]
				public AppRequestType Type;
				[ProtoMember(2)]
				public string PlayerId;
				[ProtoMember(3)]
				public string FacebookId;
				[ProtoMember(4)]
				public string FacebookName;
		}
}
