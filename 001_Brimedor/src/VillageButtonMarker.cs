/*
 * The achievement marker follows AnyAchievementsCollectable on every currency change. The upgrade
 * marker follows AnyCompleted when an upgrade completes or is collected. Entering the achievement
 * or current-upgrades scene hides the matching marker until the next event. Both markers refresh
 * on enable once progress is loaded, and again in Start.
 */
using System.Collections;
using JetBrains.Annotations;
using Brimedor.StateMachine;
using TrollsModel.Rules;
using UnityEngine;

/// <summary>
/// Shows markers on village buttons when any achievement is collectable or any upgrade is completed.
/// </summary>
public class VillageButtonMarker : BehaviourExt
{
  [SerializeField]
  private GameObject achievementMarker;

  [SerializeField]
  private Brimedor.SceneState achievementScene;

  [SerializeField]
  private GameObject upgradeMarker;

  [SerializeField]
  private Brimedor.SceneState currentUpgradesScene;

  [UsedImplicitly]
  public IEnumerator Start()
  {
    yield return new Brimedor.WaitForRulesAndProgress();

    // The state listener is added only after loading. CurrencyChanged ignores its arguments, so
    // calling it with Gold and 0 just re-reads achievement state.
    FSMService.AddStateChangedListener(OnStateChanged);
    CurrencyChanged(Currency.Gold, 0);
    UpgradesChanged(null);
  }

  [UsedImplicitly]
  public void OnEnable()
  {
    Currencies.CurrencyChanged -= CurrencyChanged;
    Currencies.CurrencyChanged += CurrencyChanged;

    Upgrades.UpgradeCompleted -= UpgradesChanged;
    Upgrades.UpgradeCompleted += UpgradesChanged;

    Upgrades.UpgradeCollected -= UpgradesChanged;
    Upgrades.UpgradeCollected += UpgradesChanged;

    // Before progress loads, the handlers are attached but the markers are left alone; Start does
    // the first refresh.
    if (!GameProgress.IsLoaded)
    {
      return;
    }
    CurrencyChanged(Currency.Gold, 0);
    UpgradesChanged(null);
  }

  private void UpgradesChanged(Upgrade obj)
  {
    UpdateMarker(upgradeMarker, Singleton<Upgrades>.Instance.AnyCompleted);
  }

  [UsedImplicitly]
  public void OnDisable()
  {
    // The currency and upgrade handlers are removed here; OnEnable removes them before adding.
    Currencies.CurrencyChanged -= CurrencyChanged;
    Upgrades.UpgradeCompleted -= UpgradesChanged;
    Upgrades.UpgradeCollected -= UpgradesChanged;
  }

  private void OnStateChanged(Brimedor.StateMachine.FSMDesc fsm, StateDesc state)
  {
    if (achievementScene.State.Is(fsm, state))
    {
      UpdateMarker(achievementMarker, false);
    }

    if (currentUpgradesScene.State.Is(fsm, state))
    {
      UpdateMarker(upgradeMarker, false);
    }
  }

  private void CurrencyChanged(Currency currency, int i)
  {
    UpdateMarker(achievementMarker, Achievements.AnyAchievementsCollectable);
  }

  private void UpdateMarker(GameObject marker, bool toggle)
  {
    marker.SetActive(toggle);
  }
}
