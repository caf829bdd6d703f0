/*
 * Names an upgrade, its level and its UpgradeId, as a protobuf message.
 */
using ProtoBuf;

namespace TrollsModel.Rules
{
	[ProtoContract(SkipConstructor = true)]
	public class ProvidedUpgradeRule : IUpgradeName, ILevel {
		[ProtoMember(1)] public string UpgradeName { get; set; }

		[ProtoMember(2)] public int Level { get; set; }

		[ProtoMember(3)] public UpgradeId UpgradeId;
	}
}
