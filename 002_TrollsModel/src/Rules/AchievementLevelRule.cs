/*
 * One level of an achievement: a count, a minimum level, gem, gold and supply amounts, and two
 * localization keys.
 */
using ProtoBuf;

namespace TrollsModel.Rules
{
	[ProtoContract(SkipConstructor = true)]
	public class AchievementLevelRule : ILocalizedName, ILocalizedDesc {
		[ProtoMember(1)] public int Count;

		[ProtoMember(2)] public int MinLevel;

		[ProtoMember(3)] public string NameLocalizationKey { get; set; }

		[ProtoMember(4)] public string DescLocalizationKey { get; set; }

		[ProtoMember(5)] public int Gems;

		[ProtoMember(6)] public int Gold;

		[ProtoMember(7)] public int Supply;
	}
}
