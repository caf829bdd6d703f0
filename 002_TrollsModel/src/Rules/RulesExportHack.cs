/*
 * Bundles every rule set into one protobuf-net message, each under a fixed tag from 1 to 22, so
 * the whole game rule data can be written or read in one pass. Most sets are RuleDictionary
 * instances of one rule type, and GameRules is carried as a single object. The tag numbers, not
 * the field names, identify each set on the wire, so renaming a field keeps old data readable but
 * renumbering does not.
 */
using ProtoBuf;
using TrollsModel.ShopRules;
using TrollsModel.TutorialRules;

namespace TrollsModel.Rules
{
		[ProtoContract(SkipConstructor = true)]
		public class RulesExportHack
		{
				[ProtoMember(1)]
				public RuleDictionary<AchievementRule> Achievements;
				[ProtoMember(2)]
				public RuleDictionary<BuffRule> Buffs;
				[ProtoMember(3)]
				public RuleDictionary<CampaignRule> Campaigns;
				[ProtoMember(4)]
				public RuleDictionary<BuildingRule> Buildings;
				[ProtoMember(5)]
				public RuleDictionary<LaneRule> Lanes;
				/// <summary>
				/// Levels uses LevelRuleDictionary rather than RuleDictionary&lt;LevelRule&gt;,
				/// unlike the other sets.
				/// </summary>
				[ProtoMember(6)]
				public LevelRuleDictionary Levels;
				[ProtoMember(7)]
				public RuleDictionary<LevelTemplateRule> LevelTemplates;
				[ProtoMember(8)]
				public RuleDictionary<ObjectiveRule> Objectives;
				[ProtoMember(9)]
				public RuleDictionary<PowerCurveRule> PowerCurves;
				[ProtoMember(10)]
				public RuleDictionary<ResourceRule> Resources;
				[ProtoMember(11)]
				public RuleDictionary<SpellRule> Spells;
				[ProtoMember(12)]
				public RuleDictionary<TileMapRule> TileMaps;
				[ProtoMember(13)]
				public RuleDictionary<UnitRule> Units;
				[ProtoMember(14)]
				public RuleDictionary<UpgradeRule> Upgrades;
				[ProtoMember(15)]
				public RuleDictionary<ArmyRule> Armies;
				[ProtoMember(16)]
				public RuleDictionary<VillageEntityRule> VillageEntities;
				[ProtoMember(17)]
				public RuleDictionary<TutorialRule> Tutorials;
				[ProtoMember(18)]
				public GameRules GameRules;
				[ProtoMember(19)]
				public RuleDictionary<OfferRule> Offers;
				[ProtoMember(20)]
				public RuleDictionary<TimedEventRule> TimedEvents;
				/// <summary>
				/// RewardRules holds the same TimedEventRule type as TimedEvents, kept apart under
				/// tag 21.
				/// </summary>
				[ProtoMember(21)]
				public RuleDictionary<TimedEventRule> RewardRules;
				[ProtoMember(22)]
				public RuleDictionary<LevelBackgroundRule> LevelBackgrounds;
		}
}
