using TrollsModel.Rules;

namespace Brimedor
{
    /// <summary>
    /// A slot of the army screen: its index in the army and the upgrade rule it holds.
    /// </summary>
    public interface IUpgradeRuleContainer
    {
        int Index { get; }

        UpgradeRule Rule { get; }
    }
}
