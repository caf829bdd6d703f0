/*
 * One building level: currency output and capacity, storage per currency, starting mojo, prefab
 * level, upgrades and stats.
 */
using System.Collections.Generic;
using ProtoBuf;

namespace TrollsModel.Rules
{
	[ProtoContract(SkipConstructor = true)]
	public class BuildingLevelRule : IIndexedRule, INamedRule, ILevelUpgradeRule {
		[ProtoMember(1)] public string Name { get; set; }

		/// <summary>
		/// When the owning BuildingRule is post processed as a container, an empty Name takes the
		/// building's name and a zero Index takes the level's list position.
		/// </summary>
		[ProtoMember(2)] public int Index { get; set; }

		[ProtoMember(3)] public Currency Currency;

		[ProtoMember(4)] public int CurrencyCapacity;

		[ProtoMember(5)] public float CurrencyPerSecond;

		[ProtoMember(6)] public Dictionary<Currency, int> Storage;

		[ProtoMember(7)] public int MojoAtLevelStart;

		[ProtoMember(8)] public int PrefabLevel;

		[ProtoMember(9)] public List<LevelUpgradeRule> Upgrades { get; set; }

		[ProtoMember(10)] public List<LevelStatRule> Stats { get; set; }
	}
}
