/*
 * Holds the costs, time, requirements and granted upgrades of one upgrade level, as protobuf-net
 * members that are matched by tag number rather than by declaration order.
 */
using System.Collections.Generic;
using ProtoBuf;

namespace TrollsModel.Rules
{
	[ProtoContract(SkipConstructor = true)]
	public class UpgradeLevelRule : IIndexedRule, INamedRule {
		[ProtoMember(1)]
		public int GoldCost;

		[ProtoMember(2)]
		public int GemCost;

		[ProtoMember(3)]
		public int UpgradeTime;
		
		[ProtoMember(4)]
		public bool FreeSpeedup;	
		
		[ProtoMember(5)]
		public string RequiresUpgrade;
		
		[ProtoMember(6)]
		public int RequiresLevel;

		[ProtoMember(7)] public Dictionary<string, int> ProvidesUpgrades;

		/// <summary>
		/// Tags 8 and 9 appear after 11 in the layout; only the numbers have to stay stable for
		/// stored data.
		/// </summary>
		[ProtoMember(11)]
		public List<ProvidedUpgradeRule> ProvidesAutoUpgrades;

		[ProtoMember(8)]
		public string Name { get; set; }

		[ProtoMember(9)]
		public int Index { get; set; }
	}
}
