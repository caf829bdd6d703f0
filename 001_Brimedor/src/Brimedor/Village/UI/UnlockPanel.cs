/*
 * Entity panel that always presents an upgrade at level 1 under its unlock title key. It picks
 * either the bar that starts the upgrade or the bar pointing at a required upgrade, then shows
 * level-1 stats and skills. It locks its controls once an upgrade starts. Tutorial steps reach it
 * through DoAction, which points an arrow at the upgrade button.
 */
using TrollsModel.Rules;
using UnityEngine;

namespace Brimedor.Village.UI
{
  public class UnlockPanel : EntityPanel<UnlockPanel>
  {
    [SerializeField]
    private Camera uiCamera;
    
    [SerializeField, State]
    private UpgradeBarContent upgradeBar;

    [SerializeField]
    private ShowRequiredBarContent requiredBar;

    [SerializeField]
    private StatsPanel stats;

    [SerializeField]
    private SkillsPanel skills;

    protected override void StartUpgradeInternal()
    {
      // Controls are locked before the base starts the upgrade, so back, close and upgrade cannot
      // be pressed during the start.
      Interactable(false);

      base.StartUpgradeInternal();
    }

    private void Interactable(bool interactable)
    {
      BackButton.Interactable = interactable;
      CloseButton.Interactable = interactable;
      upgradeBar.Interactable = interactable;
    }

    public override void DoAction(TrollsModel.TutorialRules.TutorialRule tutorial, TrollsModel.TutorialRules.TutorialActionRule action)
    {
      if (TrollsModel.TutorialRules.ActionId.StartUpgrade != action.Id)
      {
        Log.ErrorNullRef("UnlockPanel", "Upgrade is not StartUpgrade but " + action.Id, null);
        return;
      }

      // A StartUpgrade action for another entity is ignored without logging, unlike UpgradePanel.
      if (action.Entity != UpgradeRule.Name)
      {
        return;
      }

      upgradeBar.ShowArrowAtButton(uiCamera, action, tutorial.TextLocalizationKey);
    }

    protected override void Initialize(UpgradeEntity upgrade)
    {
      if (upgrade == null)
      {
        Log.ErrorNullRef("UpgradePanel", "Upgrade", this);
        return;
      }

      // The display is fixed to level 1, but the next-level rule and the required-upgrade lookup
      // below still use upgrade.Level.
      int level = 1;
      Initialize(upgrade.UpgradeRule, level, upgrade.UpgradeRule.UnlockTitleKey);

      UpgradeRule rule = upgrade.UpgradeRule;
      Upgrade upgradeModel = Singleton<Upgrades>.Instance.Upgrade(rule);
      UpgradeLevelRule upgradeLevelRule = Upgrades.FindNextUpgradeLevelRule(rule.Name, upgrade.Level);

      // Only one bar should show: the upgrade bar when CanUpgrade allows it, otherwise the
      // required bar if a required upgrade exists. If neither applies, both stay hidden and the
      // check below logs it.
      bool haveEnoughSpace = Singleton<Upgrades>.Instance.CanUpgrade(upgradeModel);
      upgradeBar.SetActive(haveEnoughSpace);
      upgradeBar.UpdateLayout(upgradeModel, upgradeLevelRule, OnUpgrade);

      RequiredUpgrade requiredUpgrade = Singleton<Upgrades>.Instance.RequiredUpgrade(rule.Name, upgrade.Level);
      requiredBar.SetActive(!haveEnoughSpace && requiredUpgrade != null);
      requiredBar.UpdateLayout(requiredUpgrade, OnShow);

      if (upgradeBar.IsActive == requiredBar.IsActive)
      {
        Log.Error("UnlockPanel", ErrorCode.UpgradeBarRequiredBarSame, "Upgrade bar has the same state as required bar. they are both " + upgradeBar.IsActive, null);
      }

      stats.UpdateLayout(rule, level, false);
      stats.Show();

      skills.UpdateLayout(rule, level, false);
      skills.Show();

      // Re-enables controls that StartUpgradeInternal disabled on an earlier use of the panel.
      Interactable(true);
    }
  }
}
