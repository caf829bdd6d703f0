/*
 * Links a subclass's entity rules (All) to the player's upgrade rules of one UpgradeType (Type).
 * Each query starts from PlayerEntityService's unlocked, selectable or full list for that type. It
 * maps each upgrade rule to the entity whose Name equals its UpgradedEntityName and drops rules
 * with no such entity. Results are lazy LINQ sequences, so every enumeration re-reads
 * PlayerEntityService and All.
 */
using System.Collections.Generic;
using System.Linq;
using TrollsModel.Rules;

namespace Brimedor
{
    /// <summary>
    /// The entities of one upgrade type (TS's rules TR) and the upgrade rules that unlock them; an
    /// upgrade rule names its entity in UpgradedEntityName.
    /// </summary>
    public abstract class AbstractEntityService<TS, TR> : Singleton<TS>
        where TS : class
        where TR : class, INamedRule
    {
        public abstract IEnumerable<TR> All();

        protected abstract UpgradeType Type();

        public IEnumerable<UpgradeRule> UnlockedUpgradeRules
        {
            get { return PlayerEntityService.Unlocked(Type()); }
        }

        public IEnumerable<UpgradeRule> SelectableUpgradeRules
        {
            get { return PlayerEntityService.Selectable(Type()); }
        }

        public IEnumerable<TR> Unlocked
        {
            get { return Entities(UnlockedUpgradeRules); }
        }

        public IEnumerable<TR> Selectable
        {
            get { return Entities(SelectableUpgradeRules); }
        }

        /// <summary>
        /// The upgrades of unlocked entities that can go up a level now.
        /// </summary>
        public IEnumerable<Upgrade> UpgradeableUpgrades
        {
            get
            {
                // A rule with no Upgrade from Upgrades is skipped before CanUpgrade is asked.
                return UnlockedUpgradeRules
                    .Select(rule => Singleton<Upgrades>.Instance.Upgrade(rule))
                    .Where(upgrade => upgrade != null && Singleton<Upgrades>.Instance.CanUpgrade(upgrade));
            }
        }

        public bool Exists(string entityName)
        {
            return Entity(entityName) != null;
        }

        public bool IsSelectable(UpgradeRule upgradeRule)
        {
            // False both when no entity has that name and when TR does not implement ISelectable.
            var selectable = Entity(upgradeRule.UpgradedEntityName) as ISelectable;
            return selectable != null && selectable.Selectable;
        }

        public UpgradeRule UpgradeRule(string entityName)
        {
            // Searches every rule of the type, not only unlocked ones, and returns null when none
            // names the entity.
            return PlayerEntityService.AllOfType(Type()).FirstOrDefault(rule => rule.UpgradedEntityName == entityName);
        }

        private IEnumerable<TR> Entities(IEnumerable<UpgradeRule> upgradeRules)
        {
            // Keeps the order of the upgrade rules, not of All.
            return upgradeRules.Select(rule => Entity(rule.UpgradedEntityName)).Where(entity => entity != null);
        }

        private TR Entity(string entityName)
        {
            // A linear scan in which the first entity with a matching name wins among duplicates.
            return All().FirstOrDefault(rule => rule.Name == entityName);
        }
    }
}
