/*
 * Protobuf definition of an achievement: its type, ordered levels, localization keys and sort
 * order, and the upgrade, currency, level type, unit, spell or campaign it refers to.
 */
using System.Collections.Generic;
using ProtoBuf;

namespace TrollsModel.Rules
{
	[ProtoContract(SkipConstructor = true)]
	public class AchievementRule : INamedRule, ILocalizedName, ILocalizedDesc, ISortOrder, IContainsLevels<AchievementLevelRule> {
		[ProtoMember(1)] public string Name { get; set; }

		[ProtoMember(2)] public AchievementType Type;

		[ProtoMember(3)] public List<AchievementLevelRule> Levels { get; set; }

		/// <summary>
		/// PostProcessUtil.PostProcess fills an empty key from Name, so "FirstWin" gives
		/// "FIRSTWIN_NAME", and fills an empty DescLocalizationKey the same way.
		/// </summary>
		[ProtoMember(4)] public string NameLocalizationKey { get; set; }

		[ProtoMember(5)] public string DescLocalizationKey { get; set; }

		[ProtoMember(6)] public int SortOrder { get; set; }

		[ProtoMember(7)] public int DbId;

		[ProtoMember(8)] public string UpgradeName;

		[ProtoMember(9)] public UpgradeType UpgradeType;

		[ProtoMember(10)] public Currency Currency;

		[ProtoMember(11)] public LevelType LevelType;

		[ProtoMember(12)] public string UnitName;

		[ProtoMember(13)] public string SpellName;

		[ProtoMember(14)] public string CampaignName;
	}
}
