/*
 * Lets a rule hold lists of level upgrades and level stats.
 */
using System.Collections.Generic;

namespace TrollsModel.Rules
{
		public interface ILevelUpgradeRule
		{
				List<LevelUpgradeRule> Upgrades { get; set; }
				List<LevelStatRule> Stats { get; set; }
		}
}
