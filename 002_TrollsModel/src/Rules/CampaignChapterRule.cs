/*
 * Protobuf definition of a campaign chapter: its index, name, localization key, campaign name,
 * level names, required building and level, background, and a coming-soon flag.
 */
using System.Collections.Generic;
using ProtoBuf;

namespace TrollsModel.Rules
{
	[ProtoContract(SkipConstructor = true)]
	public class CampaignChapterRule : INamedRule, ILocalizedName, IIndexedRule, ILevelContainer {
		[ProtoMember(1)] public int Index { get; set; }

		[ProtoMember(2)] public string Name { get; set; }

		[ProtoMember(3)] public string NameLocalizationKey { get; set; }

		[ProtoMember(4)] public string CampaignName;

		[ProtoMember(5)] public List<string> LevelNames { get; set; }

		[ProtoMember(6)] public string RequiresBuilding;

		/// <summary>
		/// This value pairs with RequiresBuilding and is 0 when absent.
		/// </summary>
		[ProtoMember(7)] public int RequiresBuildingLevel;

		[ProtoMember(8)] public string Background;

		[ProtoMember(9)] public bool ComingSoon;
	}
}
