using System.Collections.Generic;
using TrollsModel.Rules;

namespace Brimedor
{
    /// <summary>
    /// Ultimates: spell rules that the upgrades of type Ultimate unlock.
    /// </summary>
    public class UltimateService : AbstractEntityService<UltimateService, SpellRule>
    {
        public override IEnumerable<SpellRule> All()
        {
            return Rules.Spells.Values;
        }

        protected override UpgradeType Type()
        {
            return UpgradeType.Ultimate;
        }
    }
}
