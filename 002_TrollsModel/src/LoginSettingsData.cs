/*
 * Holds one player id string per DeploymentType, as a protobuf message.
 */
using System.Collections.Generic;
using ProtoBuf;

namespace TrollsModel
{
	[ProtoContract(SkipConstructor = true)]
	public class LoginSettingsData {
		[ProtoMember(1)] public Dictionary<DeploymentType, string> PlayerIds;
	}
}
