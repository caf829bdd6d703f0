/*
 * A serializable bar inside an entity panel that shows the next level's upgrade time and a
 * currency button wired to the start-upgrade callback. Its Interactable property forwards straight
 * to the button, and tutorials point their arrow at that same button.
 */
using TrollsModel.Rules;
using TrollsModel.TutorialRules;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

namespace Brimedor.Village.UI
{
  [System.Serializable]
  public class UpgradeBarContent : ContentPanel
  {
    [SerializeField]
    private Text duration;

    [SerializeField]
    private CurrencyButtonContent button;

    public bool Interactable
    {
      get { return button.Interactable; }
      set { button.Interactable = value; }
    }

    public void UpdateLayout(Upgrade data, UpgradeLevelRule levelRule, UnityEngine.Events.UnityAction onUpgrade)
    {
      duration.text = Upgrades.FormatedProgressString(levelRule.UpgradeTime);

      button.UpdateButton(data);
      button.SetListener(onUpgrade);
    }

    public void ShowArrowAtButton(Camera pointCamera, TutorialActionRule action, string textKey)
    {
      button.ShowTutorial(pointCamera, action, textKey);
    }
  }
}
