/*
 * Holds the rule sets shared with the server, plus Settings, FreeLevel1Speedup and LevelRewards,
 * as a protobuf-net message. Its tags differ from RulesExportHack's (Campaigns is 2 here, 3
 * there), so the two messages cannot be read as each other.
 */
using System.Collections.Generic;
using ProtoBuf;

namespace TrollsModel.Rules
{
		[ProtoContract(SkipConstructor = true)]
		public class ServerRules
		{
				[ProtoMember(1)]
				public RuleDictionary<AchievementRule> Achievements;
				[ProtoMember(2)]
				public RuleDictionary<CampaignRule> Campaigns;
				[ProtoMember(3)]
				public RuleDictionary<BuildingRule> Buildings;
				[ProtoMember(4)]
				public LevelRuleDictionary Levels;
				[ProtoMember(5)]
				public RuleDictionary<LevelTemplateRule> LevelTemplates;
				[ProtoMember(6)]
				public RuleDictionary<ResourceRule> Resources;
				[ProtoMember(7)]
				public RuleDictionary<UpgradeRule> Upgrades;
				[ProtoMember(8)]
				public SettingsRule Settings;
				[ProtoMember(10)]
				public RuleDictionary<TimedEventRule> TimedEvents;
				[ProtoMember(11)]
				public List<int> FreeLevel1Speedup;
				[ProtoMember(12)]
				public RuleDictionary<LevelRewardRule> LevelRewards;
		}
}
