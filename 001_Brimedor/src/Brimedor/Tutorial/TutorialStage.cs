/*
 * Base for per-level tutorials driven by static Stage events; Awake subscribes and OnDestroy
 * unsubscribes. On level setup and on level start each subclass is asked ShouldPlayThisTutorial,
 * and a yes runs SetupTutorial, then sets Running and calls StartTutorial. When gameplay ends,
 * StopTutorial runs subclass cleanup, clears the panel and hints, and stops every coroutine
 * started from this behaviour. The remaining members are coroutine steps that poll UI singletons
 * frame by frame, plus thin wrappers over GameTutorial, Tutorials and TutorialController, which
 * subclasses chain inside their DoTutorial sequences.
 */
using System.Collections;
using System.Linq;
using Brimedor.Army;
using TrollsModel;
using TrollsModel.Rules;
using UnityEngine;
using Hand = Brimedor.Tutorial.TutorialController.HandPosition;
using Random = UnityEngine.Random;

namespace Brimedor.Tutorial {
  public abstract class TutorialStage : PausableCoroutineBehaviour {
    /// <summary>
    /// Shared between every ReadyToUseCheck coroutine, which may set it, and ShowDefendLaneTips,
    /// which resets it and shows tips once it is true. Setting it also ends all the checks on their
    /// next frame.
    /// </summary>
    private bool showDefendLaneTips;

    /// <summary>
    /// Set only just before StartTutorial runs, so StopTutorial does nothing for a stage that never
    /// started.
    /// </summary>
    protected bool Running { get; set; }

    protected abstract bool ShouldPlayThisTutorial(LevelRule levelRule);
    protected abstract void StartTutorial();

    public override void Awake() {
      base.Awake();
      Stage.LevelSetupEvent += OnLevelSetupEvent;
      Stage.LevelStartedEvent += OnLevelStartedEvent;
      Stage.LevelGameplayEndedEvent += OnLevelGameplayEndedEvent;
    }

    /// <summary>
    /// The events are static, so each handler added in Awake must be removed here, or the destroyed
    /// stage would still be called on level events.
    /// </summary>
    public void OnDestroy() {
      Stage.LevelSetupEvent -= OnLevelSetupEvent;
      Stage.LevelStartedEvent -= OnLevelStartedEvent;
      Stage.LevelGameplayEndedEvent -= OnLevelGameplayEndedEvent;
    }

    private void OnLevelGameplayEndedEvent(LevelRule levelRule, LevelEndType levelEndType) {
      StopTutorial();
    }

    /// <summary>
    /// Setup and start are separate events, so the predicate is checked in both; for a matching
    /// level SetupTutorial runs before StartTutorial.
    /// </summary>
    private void OnLevelSetupEvent(LevelRule levelRule) {
      if (!ShouldPlayThisTutorial(levelRule))
        return;
      SetupTutorial();
    }

    private void OnLevelStartedEvent(LevelRule levelRule) {
      if (!ShouldPlayThisTutorial(levelRule))
        return;
      Running = true;

      StartTutorial();
    }

    protected virtual void DoStopTutorial() {
    }

    protected virtual void SetupTutorial() {
    }

    /// <summary>
    /// DoStopTutorial runs while Running is still true, then the panel and hints are cleared. Only
    /// after that are coroutines stopped and the flag dropped, so a second end event returns at the
    /// guard.
    /// </summary>
    private void StopTutorial() {
      if (!Running) return;
      DoStopTutorial();
      if (Singleton<TutorialPanel>.HasInstance())
        Singleton<TutorialPanel>.Instance.Clear();

      ClearInteractionArea();
      // Stops every coroutine started through this behaviour, including the ReadyToUseCheck loops
      // and the Wait helpers below.
      StopAllCoroutines();
      Running = false;
    }

    /// <summary>
    /// Prompts the army's first ultimate once the leftmost viking in the grid reaches Grid.x 0,
    /// then stops; if the fight ends first, it returns without a prompt. Ultimates needs at least
    /// one entry, because First throws on an empty sequence. A null or empty name skips the wait
    /// entirely.
    /// </summary>
    protected IEnumerator ForceCurrentUltimate() {
      var army = ArmyService.FindCurrentArmyData;
      var ultimate = army.Ultimates.First();
      if (!string.IsNullOrEmpty(ultimate)) {
        while (PausableSingleton<Stage>.Instance.Fight) {
          var left = PausableSingleton<Stage>.Instance.Registry.FindViking(Matchers.LeftmostVikingInGridMatcher);
          if (left != null) {
            if (left.Grid.x == 0) {
              // Held for the whole ultimate prompt and released right after it, keeping the
              // counter balanced.
              PausableSingleton<Pause>.Instance.PauseCount++;
              yield return
                StartCoroutine(ShowUltimateTutorial(ultimate, "TUTORIAL_LOSE_ULTIMATE_GUIDE",
                                                    TrollsModel.TutorialRules.GuidePosition.TOP));
              PausableSingleton<Pause>.Instance.PauseCount--;
              break;
            }
          }
          yield return null;
        }
      }
    }

    /// <summary>
    /// Watches one unit until it stays usable long enough. The timer adds Time.deltaTime only while
    /// the recharge is done and the stage can afford the unit, and drops to zero otherwise. With
    /// readyTimer 3, the unit must stay usable for three unbroken seconds before the shared flag is
    /// set. If the unit has been usable and its recharge then starts again, the check ends without
    /// setting the flag.
    /// </summary>
    private IEnumerator ReadyToUseCheck(string unit, float readyTimer) {
      var rule = Singleton<UnitService>.Instance.UpgradeRule(unit);
      bool hasBeenDone = false;
      float timer = 0f;
      while (PausableSingleton<Stage>.Instance.Fight && !showDefendLaneTips) {
        var canAfford = PausableSingleton<Stage>.Instance.CanAfford(rule);
        var cd = GameState.GetRechargeProgress(rule);
        if (cd.Done && canAfford) {
          if (!hasBeenDone) hasBeenDone = true;
          timer += Time.deltaTime;
        }
        else {
          timer = 0f;
        }

        if (!cd.Done && hasBeenDone) {
          break;
        }

        if (timer >= readyTimer) {
          showDefendLaneTips = true;
        }
        yield return null;
      }
    }

    /// <summary>
    /// Starts one ReadyToUseCheck per non-empty army slot, then polls until any of them sets the
    /// flag. The tips then stay for tipsDuration seconds of Time.time, or until the fight ends.
    /// After that they are closed, and the coroutine ends once the close finishes. Tips show at
    /// most once per call, and never if the fight ends first.
    /// </summary>
    protected IEnumerator ShowDefendLaneTips(float readyTimer, float tipsDuration) {
      // Reset before the checks start, so a flag left from an earlier call does not show the tips
      // at once.
      showDefendLaneTips = false;
      var army = ArmyService.FindCurrentArmyData;
      for (int i = 0, count = army.Units.Count; i < count; i++) {
        var unit = army.Units[i];
        if (!string.IsNullOrEmpty(unit)) {
          StartCoroutine(ReadyToUseCheck(unit, readyTimer));
        }
      }

      while (PausableSingleton<Stage>.Instance.Fight) {
        if (showDefendLaneTips) {
          yield return ShowTips("TUTORIAL_DEFEND_LANE_TIPS");
          float durationEnd = Time.time + tipsDuration;
          while (PausableSingleton<Stage>.Instance.Fight && Time.time < durationEnd) {
            yield return null;
          }
          CloseTips();
          yield return WaitForTipsToClose();
          break;
        }
        yield return null;
      }
    }

    /// <summary>
    /// Tops the stage's mojo up to at least mojo by adding only the shortfall: with 30 held and 50
    /// needed, it adds 20. It then waits for the mojo label to finish counting. If enough is
    /// already held, it returns at once.
    /// </summary>
    protected IEnumerator DoEnsureMojoAvailable(int mojo) {
      var currentMojo = PausableSingleton<Stage>.Instance.Mojo;
      if (currentMojo.Value < mojo) {
        var diff = mojo - currentMojo.Value;
        PausableSingleton<Stage>.Instance.AddMojo(diff);
        while (!MojoLabel.Instance.IsCounterAtTargetValue) {
          yield return null;
        }
      }
    }

    /// <summary>
    /// Focuses and taps the ultimate button, enables it 0.2 seconds later, and opens a guide that
    /// neither closes on click nor stops time. It waits while IsReady still reports the ultimate
    /// ready. Once that turns false, the focus, guide and tap hand are cleared.
    /// </summary>
    protected IEnumerator ShowUltimateTutorial(string ultimateName, string guide = "TUTORIAL_USE_ULTIMATE_GUIDE",
                                               TrollsModel.TutorialRules.GuidePosition position = TrollsModel.TutorialRules.GuidePosition.CENTER) {
      ShowTutorialAtUltimate(ultimateName, true, false, true, true, null);
      yield return new WaitForSeconds(.2f);
      SetUltimateButtonActive(ultimateName, true);
      yield return WaitForFocusToComplete();

      yield return OpenGuide(guide, position, false, false);

      while (IsReady(ultimateName))
        yield return null;

      if (Singleton<TutorialFocus>.HasInstance())
        Singleton<TutorialFocus>.Instance.FinishStart();

      CloseGuide();
      HideHandTap();
    }

    /// <summary>
    /// Follows the same pattern for a spell. A LEFT guide opens first, then the button is focused
    /// and enabled half a second later. A hand drag to grid is shown after the focus finishes, and
    /// the method returns once IsReady no longer reports the spell ready.
    /// </summary>
    protected IEnumerator ShowSpellTutorial(string guide, string spellName, Vector2 grid) {
      yield return OpenGuide(guide, TrollsModel.TutorialRules.GuidePosition.LEFT, false, false);
      yield return new WaitForSeconds(.2f);
      yield return ShowTutorialAtSpell(spellName, true, false, true, false, null);
      yield return new WaitForSeconds(.5f);
      SetSpellButtonActive(spellName, true);
      yield return WaitForFocusToComplete();

      yield return new WaitForSeconds(1f);

      if (Singleton<TutorialFocus>.HasInstance()) {
        Singleton<TutorialFocus>.Instance.FinishStart();
      }

      yield return DragHandFromSpellSlotToGrid(spellName, new Grid(grid));

      yield return new WaitForSeconds(.4f);

      while (IsReady(spellName))
        yield return null;

      CloseGuide();
      HideHandDrag();
    }

    /// <summary>
    /// Mirrors ShowSpellTutorial for a unit, with the guide at BOTTOM.
    /// </summary>
    protected IEnumerator ShowUnit(string guide, string unitName, Vector2 grid) {
      yield return OpenGuide(guide, TrollsModel.TutorialRules.GuidePosition.BOTTOM, false, false);
      // Grants the unit's cost in mojo before the button is focused, so the guided placement can
      // be paid for.
      yield return StartCoroutine(DoEnsureMojoAvailable(UnitService.GetCost(unitName)));
      yield return ShowTutorialAtUnit(unitName, true, false, true, false, null);
      yield return new WaitForSeconds(.5f);
      SetUnitButtonActive(unitName, true);
      yield return WaitForFocusToComplete();

      yield return new WaitForSeconds(1f);

      if (Singleton<TutorialFocus>.HasInstance()) {
        Singleton<TutorialFocus>.Instance.FinishStart();
      }

      yield return DragHandFromUnitSlotToGrid(unitName, new Grid(grid));

      while (IsReady(unitName))
        yield return null;

      CloseGuide();
      HideHandDrag();
    }

    /// <summary>
    /// Returns the UpgradedEntityName of the first selectable rule, in SelectableUpgradeRules
    /// order, whose cost fits the current mojo and whose name is not in except; returns null if
    /// none fits. With 40 mojo and costs 50 then 30, the second rule is returned.
    /// </summary>
    protected static string FindAffordableTroll(params string[] except) {
      int mojo = PausableSingleton<Stage>.Instance.Mojo.Value;
      foreach (var rule in Singleton<UnitService>.Instance.SelectableUpgradeRules) {
        if (except != null && except.Length > 0 && except.Contains(rule.UpgradedEntityName))
          continue;

        int cost = UnitService.GetCost(rule);
        if (cost <= mojo) {
          return rule.UpgradedEntityName;
        }
      }

      return null;
    }

    /// <summary>
    /// These helpers start their polls on this behaviour, so StopTutorial's StopAllCoroutines also
    /// ends any pending wait.
    /// </summary>
    protected Coroutine WaitForTipsToClose() {
      return StartCoroutine(DoWaitForTipsToClose());
    }

    protected Coroutine WaitForPrefabMoveToFinish() {
      return StartCoroutine(DoWaitForPrefabMoveToFinish());
    }

    protected Coroutine WaitUntilUnitIsDead(Unit unit) {
      return StartCoroutine(DoWaitUntilUnitIsDead(unit));
    }

    protected Coroutine WaitForFocusToComplete() {
      return StartCoroutine(DoWaitForFocusToComplete());
    }

    protected Coroutine WaitForGuideToClose() {
      return StartCoroutine(DoWaitForGuideToClose());
    }

    private IEnumerator DoWaitForTipsToClose() {
      while (Singleton<TutorialTips>.Instance.IsOpen) {
        yield return null;
      }
    }

    private IEnumerator DoWaitForPrefabMoveToFinish() {
      while (Singleton<TutorialPrefabMove>.Instance.IsActive) {
        yield return null;
      }
    }

    /// <summary>
    /// Ends when the reference is null or HealthPercent drops to zero or below.
    /// </summary>
    private static IEnumerator DoWaitUntilUnitIsDead(Unit viking) {
      while (viking != null && viking.HealthPercent > 0f) {
        yield return null;
      }
    }

    /// <summary>
    /// Returns at once when no TutorialFocus exists instead of waiting.
    /// </summary>
    private static IEnumerator DoWaitForFocusToComplete() {
      if (Singleton<TutorialFocus>.HasInstance()) {
        while (Singleton<TutorialFocus>.Instance.IsFocusing) {
          yield return null;
        }
      }
    }

    private static IEnumerator DoWaitForGuideToClose() {
      while (Singleton<Guide>.Instance.IsOpen) {
        yield return null;
      }
    }

    protected void ClearInteractionArea() {
      Singleton<TutorialPanel>.Instance.HideInteractionArea();
      HideHandDrag();
      HideHandTap();
      HideArrow();
    }

    protected void LimitInteractionArea(Grid grid) {
      Singleton<TutorialPanel>.Instance.ShowGridMarker(grid);
    }

    /// <summary>
    /// Returns Grid.y of the first viking, in registry order, whose Grid.x is at most vikingX and
    /// whose row holds no troll; returns -1 if none qualifies. With vikingX 2, vikings at (1,3) and
    /// (4,1) and a troll in row 3, neither viking qualifies and the result is -1.
    /// </summary>
    protected static int FindUndefendedLane(int vikingX) {
      var vikings = PausableSingleton<Stage>.Instance.Registry.FindVikings(Matchers.AllVikingsInGridMatcher);
      var trolls = PausableSingleton<Stage>.Instance.Registry.FindTrolls(Matchers.AllTrollsInGridMatcher);

      var fowardMostViking = vikings.Where(viking =>
                                          viking.Grid.x <= vikingX &&
                                          trolls.All(troll => troll.Grid.y != viking.Grid.y));

      foreach (var viking in fowardMostViking) {
        var grid = viking.Grid;
        return grid.y;
      }

      return -1;
    }

    protected static void ResumeGameplay() {
      PausableSingleton<Stage>.Instance.ResumeGameplay();
    }

    protected static void PauseGameplay() {
      PausableSingleton<Stage>.Instance.PauseGameplay();
    }

    protected static void KillAllVikings() {
      Stage.KillAllVikings();
    }

    protected void BlockInteractionArea() {
      Singleton<TutorialPanel>.Instance.BlockInteractionArea();
    }

    protected static Coroutine MovePrefabFromPositionToMojo(GameObject prefab, Vector2 position) {
      return Singleton<GameTutorial>.Instance.MovePrefabFromGridToMojo(prefab, position);
    }

    /// <summary>
    /// Ignores its force and focus arguments and always passes true and false.
    /// </summary>
    protected static Coroutine DragHandFromUnitSlotToGrid(string entityName, Grid grid, bool force = true,
                                                                    bool focus = true) {
      return Singleton<GameTutorial>.Instance.DragHandFromTrollSlotToGrid(entityName, grid, true, false);
    }

    protected static Coroutine DragHandFromSpellSlotToGrid(string entityName, Grid grid, bool force = true,
                                                                     bool focus = true) {
      return Singleton<GameTutorial>.Instance.DragHandFromSpellSlotToGrid(entityName, grid, true, false);
    }

    /// <summary>
    /// Forwards force, focus and textKey, but always passes false for arrow and true for tap.
    /// </summary>
    protected static Coroutine ShowTutorialAtUltimate(string entityName, bool force, bool arrow,
                                                      bool focus, bool tap, string textKey) {
      return Singleton<GameTutorial>.Instance.ShowTutorialAtUltimate(entityName, force, false, focus, true, textKey);
    }

    protected static Coroutine ShowTutorialAtSpell(string entityName, bool force, bool arrow,
                                                   bool focus, bool tap, string textKey) {
      return Singleton<GameTutorial>.Instance.ShowTutorialAtSpell(entityName, force, arrow, focus, tap, textKey);
    }

    protected static Coroutine ShowTutorialAtUnit(string entityName, bool force, bool arrow,
                                                 bool focus, bool tap, string textKey) {
      return Singleton<GameTutorial>.Instance.ShowTutorialAtUnit(entityName, force, arrow, focus, tap, textKey);
    }

    protected static Coroutine ShowTips(string textKey) {
      return Singleton<GameTutorial>.Instance.ShowTips(textKey);
    }

    protected static Coroutine ShowTutorialAtRecycleButton(bool force, bool arrow, bool focus,
                                                           bool tap, string textKey) {
      return Singleton<GameTutorial>.Instance.ShowTutorialAtRecycleButton(force, arrow, focus, tap, textKey);
    }

    protected static Coroutine ShowTutorialAtMojo(bool force, bool arrow, bool focus,
                                                   bool tap, string textKey) {
      return Singleton<GameTutorial>.Instance.ShowTutorialAtMojo(force, arrow, focus, tap, textKey);
    }

    /// <summary>
    /// When stopTime is true, a pause is started before the guide opens. The same flags go into the
    /// GuideRule, with the top parameter used as its Position.
    /// </summary>
    protected static Coroutine OpenGuide(string textKey, TrollsModel.TutorialRules.GuidePosition top = TrollsModel.TutorialRules.GuidePosition.CENTER, bool closeOnClick = true,
                                                          bool stopTime = true) {
      if (stopTime) {
        PausableSingleton<Pause>.Instance.StartPause(true);
      }
      return Singleton<Tutorials>.Instance.OpenGuide(new TrollsModel.TutorialRules.GuideRule
      {
        CloseOnClick = closeOnClick,
        StopTime = stopTime,
        Textkey = textKey,
        Position = top
      });
    }

    protected static void CloseTips() {
      TutorialController.CloseTips();
    }

    protected static void CloseGuide() {
      Singleton<Tutorials>.Instance.CloseGuide();
    }

    protected static void HideHandDrag() {
      TutorialController.HideHandDrag();
    }

    protected static void HideHandTap() {
      TutorialController.HideHandTap();
    }

    protected static void HideArrow() {
      TutorialController.HideArrow();
    }

    protected static bool IsReady(string entityName) {
      return Singleton<GameTutorial>.Instance.IsReady(entityName);
    }

    protected static void SetMojoActive(bool active) {
      Singleton<GameTutorial>.Instance.SetMojoActive(active);
    }

    protected static void SetPauseButtonActive(bool active) {
      Singleton<GameTutorial>.Instance.SetPauseButtonActive(active);
    }

    protected static void SetRecycleButtonActive(bool active) {
      Singleton<GameTutorial>.Instance.SetRecycleButtonActive(active);
    }

    protected static void SetUnitButtonActive(string entityName, bool active) {
      Singleton<GameTutorial>.Instance.SetUnitButtonActive(entityName, active);
    }

    protected static void SetUltimateButtonActive(string entityName, bool active) {
      Singleton<GameTutorial>.Instance.SetUltimateButtonActive(entityName, active);
    }

    protected static void SetSpellButtonActive(string entityName, bool active) {
      Singleton<GameTutorial>.Instance.SetSpellButtonActive(entityName, active);
    }
  }
}
