/*
 * Protobuf definition of a spell: an icon, ordered levels, a localization key, a selectable flag
 * and a sort order.
 */
using System.Collections.Generic;
using ProtoBuf;

namespace TrollsModel.Rules
{
	[ProtoContract(SkipConstructor = true)]
	public class SpellRule : INamedRule, IIconName, ILocalizedName, ISelectable, ISortOrder, IContainsLevels<SpellLevelRule> {
		[ProtoMember(1)] public string Name { get; set; }

		[ProtoMember(2)] public string IconName { get; set; }

		/// <summary>
		/// Levels with Index 0 get their list position during post processing, so the first level
		/// keeps Index 0.
		/// </summary>
		[ProtoMember(3)] public List<SpellLevelRule> Levels { get; set; }

		[ProtoMember(4)] public string NameLocalizationKey { get; set; }

		[ProtoMember(5)] public bool Selectable { get; set; }

		[ProtoMember(6)] public int SortOrder { get; set; }
	}
}
