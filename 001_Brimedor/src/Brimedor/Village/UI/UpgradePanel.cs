/*
 * Entity panel for taking an upgrade to its next level. It titles itself with the upgrade title
 * key at Level + 1 and chooses between the start-upgrade bar and the required-upgrade bar. It
 * fills stats and skills for the next level and disables its controls while an upgrade starts.
 * DoAction accepts only StartUpgrade tutorial actions aimed at this panel's upgrade.
 */
using Brimedor.Tutorial;
using Polyglot;
using TrollsModel.Rules;
using TrollsModel.TutorialRules;
using UnityEngine;
using UnityEngine.UI;
using Action = System.Action;

namespace Brimedor.Village.UI
{
  public class UpgradePanel : EntityPanel<UpgradePanel>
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
      Interactable(false);

      base.StartUpgradeInternal();
    }

    /// <summary>
    /// Each control is checked and logged separately, so one missing reference does not stop the
    /// others from toggling. The buttons use Unity's implicit bool, so destroyed objects count as
    /// missing; upgradeBar is a plain serializable class and gets a null test.
    /// </summary>
    private void Interactable(bool interactable)
    {
      if (BackButton)
      {
        BackButton.Interactable = interactable;
      }
      else
      {
        Log.ErrorNullRef("Tutorial.UpgradePanel", "BackButton", this);
      }

      if (CloseButton)
      {
        CloseButton.Interactable = interactable;
      }
      else
      {
        Log.ErrorNullRef("Tutorial.UpgradePanel", "CloseButton", this);
      }

      if (upgradeBar != null)
      {
        upgradeBar.Interactable = interactable;
      }
      else
      {
        Log.ErrorNullRef("Tutorial.UpgradePanel", "upgradeBar", this);
      }
    }

    public override void DoAction(TrollsModel.TutorialRules.TutorialRule tutorial, TrollsModel.TutorialRules.TutorialActionRule action)
    {
      if (ActionId.StartUpgrade != action.Id)
      {
        Log.ErrorNullRef("Tutorial.UpgradePanel", "Upgrade is not StartUpgrade but " + action.Id, null);
        return;
      }

      // A StartUpgrade action aimed at another entity is logged and ignored, so the arrow only
      // appears at this panel's own button.
      if (action.Entity != UpgradeRule.Name)
      {
        Log.Error("Tutorial.UpgradePanel", ErrorCode.UpgradePanelDifferentTutorialAction, "Entity name (" + action.Entity + " != " + UpgradeRule.Name + ")", null);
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

      // The panel describes the target level: an upgrade at Level 2 shows title, stats and skills
      // for level 3, while the lookups below pass the current Level 2.
      int level = upgrade.Level + 1;
      Initialize(upgrade.UpgradeRule, level, upgrade.UpgradeRule.UpgradeTitleKey);

      UpgradeRule rule = upgrade.UpgradeRule;
      Upgrade upgradeModel = Singleton<Upgrades>.Instance.Upgrade(upgrade.UpgradeRule);
      UpgradeLevelRule upgradeLevelRule = Upgrades.FindNextUpgradeLevelRule(rule.Name, upgrade.Level);

      // If CanUpgrade is false and no required upgrade exists, both bars stay hidden and the
      // equality check logs an error.
      bool haveEnoughSpace = Singleton<Upgrades>.Instance.CanUpgrade(upgradeModel);
      upgradeBar.SetActive(haveEnoughSpace);
      upgradeBar.UpdateLayout(upgradeModel, upgradeLevelRule, OnUpgrade);

      RequiredUpgrade requiredUpgrade = Singleton<Upgrades>.Instance.RequiredUpgrade(rule.Name, upgrade.Level);
      requiredBar.SetActive(!haveEnoughSpace && requiredUpgrade != null);
      requiredBar.UpdateLayout(requiredUpgrade, OnShow);

      if (upgradeBar.IsActive == requiredBar.IsActive)
      {
        Log.Error("UpgradePanel", ErrorCode.UpgradeBarRequiredBarSame, "Upgrade bar has the same state as required bar. they are both " + upgradeBar.IsActive, null);
      }

      stats.UpdateLayout(rule, level, true);
      stats.Show();

      skills.UpdateLayout(rule, level, true);
      skills.Show();

      Interactable(true);
    }
  }
}
