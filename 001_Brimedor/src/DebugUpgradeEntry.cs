/*
 * Shows the coming-soon object only when the upgrade and its Rule are non-null and the rule is
 * ComingSoon.
 */
using JetBrains.Annotations;
using TrollsModel.Rules;
using UnityEngine;
using UnityEngine.UI;

public class DebugUpgradeEntry : BehaviourExt
{
    [SerializeField] private GameObject comingSoon;

    public GameObject ComingSoon
    {
        get { return comingSoon; }
        set { comingSoon = value; }
    }

    public void UpdateUpgrade(Upgrade upgrade)
    {
        ComingSoon.SetActive((upgrade != null) && (upgrade.Rule != null) && upgrade.Rule.ComingSoon);
    }
}
