/*
 * Protobuf definition of a building with its ordered levels, an icon, a localization key and a
 * sort order.
 */
using System.Collections.Generic;
using ProtoBuf;

namespace TrollsModel.Rules
{
	[ProtoContract(SkipConstructor = true)]
	public class BuildingRule : INamedRule, IIconName, ILocalizedName, ISortOrder, IContainsLevels<BuildingLevelRule> {
		[ProtoMember(1)] public string Name { get; set; }

		[ProtoMember(2)] public List<BuildingLevelRule> Levels { get; set; }

		[ProtoMember(3)] public string IconName { get; set; }

		/// <summary>
		/// PostProcessUtil.PostProcess fills an empty key from Name, so "Barn" gives "BARN_NAME".
		/// </summary>
		[ProtoMember(4)] public string NameLocalizationKey { get; set; }

		[ProtoMember(5)] public int SortOrder { get; set; }
	}
}
