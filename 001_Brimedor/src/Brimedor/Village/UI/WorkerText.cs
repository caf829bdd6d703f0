/*
 * Shows available workers over total workers, for example "2/5". It refreshes when an upgrade
 * starts or is collected, when the worker count changes, and once after rules and progress load.
 * Event handlers are attached only while the object is enabled.
 */
using System.Collections;
using JetBrains.Annotations;
using TrollsModel.Rules;
using UnityEngine;
using UnityEngine.UI;

namespace Brimedor.Village.UI
{
  public class WorkerText : MonoBehaviour
  {
    [SerializeField]
    private Text text;

    [UsedImplicitly]
    public void OnEnable()
    {
      // Removing before adding keeps exactly one subscription even if OnEnable runs twice without
      // OnDisable in between.
      Upgrades.UpgradeStarted -= UpgradeEvent;
      Upgrades.UpgradeStarted += UpgradeEvent;

      Upgrades.UpgradeCollected -= UpgradeEvent;
      Upgrades.UpgradeCollected += UpgradeEvent;

      Upgrades.WorkerCountChanged -= WorkerChanged;
      Upgrades.WorkerCountChanged += WorkerChanged;

      UpdateText();
    }

    private void WorkerChanged(int obj)
    {
      UpdateText();
    }

    [UsedImplicitly]
    public void OnDisable()
    {
      Upgrades.UpgradeStarted -= UpgradeEvent;
      Upgrades.UpgradeCollected -= UpgradeEvent;
      Upgrades.WorkerCountChanged -= WorkerChanged;
    }

    [UsedImplicitly]
    public IEnumerator Start()
    {
      yield return new WaitForRulesAndProgress();

      UpdateText();
    }

    private void UpgradeEvent(Upgrade obj)
    {
      UpdateText();
    }

    private void UpdateText()
    {
      // Until both singletons exist the label keeps its old text; Start refreshes it after loading
      // finishes.
      if (Singleton<Upgrades>.HasInstance() && Singleton<BuildingService>.HasInstance())
      {
        string workerString = string.Format("{0}/{1}", 
          Singleton<Upgrades>.Instance.AvailableWorkers(UpgradeType.Worker), 
          Singleton<Upgrades>.Instance.Workers);
        text.text = workerString;
        return;
      }
    }
  }
}
