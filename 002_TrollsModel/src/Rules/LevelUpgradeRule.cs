/*
 * An upgrade name with the level that unlocks it, an icon name and a localization key.
 */
using ProtoBuf;

namespace TrollsModel.Rules
{
	[ProtoContract(SkipConstructor = true)]
	public class LevelUpgradeRule : INamedRule {
		[ProtoMember(1)] public string Name { get; set; }

		[ProtoMember(2)] public int UnlockLevel;

		[ProtoMember(3)] public string IconName;

		[ProtoMember(4)] public string NameLocalizationKey;
	}
}
