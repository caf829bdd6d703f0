// Stands in for the game server: the shipped rule tables it computes its answers from.
using System;
using System.IO;
using System.Linq;
using TrollsModel.Rules;
using TrollsModel.ShopRules;

namespace GameServerStandIn
{
    public class RuleTables
    {
        public readonly GameRules Game;
        public readonly RuleDictionary<UpgradeRule> Upgrades;
        public readonly RuleDictionary<BuildingRule> Buildings;
        public readonly RuleDictionary<AchievementRule> Achievements;
        public readonly RuleDictionary<OfferRule> Offers;
        public readonly RuleDictionary<LevelRewardRule> LevelRewards;

        public RuleTables(string folder)
        {
            Game = Load<GameRules>(folder, "GameRules");
            Upgrades = Load<RuleDictionary<UpgradeRule>>(folder, "UpgradeRules");
            Buildings = Load<RuleDictionary<BuildingRule>>(folder, "BuildingRules");
            Achievements = Load<RuleDictionary<AchievementRule>>(folder, "AchievementRules");
            Offers = Load<RuleDictionary<OfferRule>>(folder, "OfferRules");
            LevelRewards = Load<RuleDictionary<LevelRewardRule>>(folder, "LevelRewardRules");
        }

        public SettingsRule Settings => Game.Settings;

        public UpgradeRule Upgrade(UpgradeId id)
        {
            return Upgrades.Values.FirstOrDefault(rule => rule.Name == id.ToString());
        }

        /// <summary>
        /// The level rule of a building upgrade as the client picks it: level 1 is the first entry,
        /// levels above the list use the last one, and below 1 or a non-building there is none.
        /// </summary>
        public BuildingLevelRule BuildingLevel(AccountUpgrade upgrade)
        {
            var rule = Upgrade(upgrade._id);
            if (rule == null || rule.Type != UpgradeType.Building || upgrade.Level < 1)
                return null;
            var building = Buildings.TryGetValue(rule.UpgradedEntityName);
            if (building == null || building.Levels == null || building.Levels.Count == 0)
                return null;
            return building.Levels[Math.Min(upgrade.Level, building.Levels.Count) - 1];
        }

        /// <summary>
        /// A missing table reads as empty, like a fresh checkout without rule data.
        /// </summary>
        private static T Load<T>(string folder, string name) where T : class, IRule, new()
        {
            var rules = new T();
            var path = Path.Combine(folder, name + ".bytes");
            if (!File.Exists(path))
            {
                Console.Error.WriteLine("Game server: no rule table " + path);
                return rules;
            }
            using (var stream = File.OpenRead(path))
                rules = (T)Protobufs.Serializer.Deserialize(stream, rules, typeof(T)) ?? rules;
            try
            {
                rules.PostProcessRules();
            }
            catch (Exception e)
            {
                Console.Error.WriteLine("Game server: post-processing " + name + " failed: " + e.Message);
            }
            return rules;
        }
    }
}
