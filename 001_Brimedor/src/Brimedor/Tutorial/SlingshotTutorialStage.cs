/*
 * Teaches placing the unit named by unitRule and then collecting mojo, on the level named
 * levelName. Setup hides the unit button, the mojo display and the pause button. DoTutorial first
 * looks up the leftmost viking and runs the guided placement when the slot is free and the army
 * has the unit. It then waits for that viking to die and pauses to play a mojo harvest at its
 * position and explain mojo. Finally it starts the defend-lane tips and the ultimate prompt.
 */
using System.Collections;
using System.Linq;
using Brimedor.Army;
using TrollsModel;
using TrollsModel.Rules;
using UnityEngine;

namespace Brimedor.Tutorial {
  public class SlingshotTutorialStage : TutorialStage {
    [SerializeField] private GameObject mojoPrefab;
    [SerializeField] private float initialWait = 1f;
    [SerializeField] private string levelName = "Forest1_1";
    [SerializeField] [RuleName("Units")] private string unitRule = "TrollSlingshotMulti";
    [SerializeField] private Vector2 grid = new Vector2(0f, 2f);
    [SerializeField] private float readyTimer = 3f;
    [SerializeField] private float tipsDuration = 5f;

    protected override bool ShouldPlayThisTutorial(LevelRule levelRule) {
      return levelRule.Name == levelName;
    }

    protected override void SetupTutorial() {
      SetUnitButtonActive(unitRule, false);
      SetMojoActive(false);
      SetPauseButtonActive(false);
    }

    protected override void DoStopTutorial() {
      base.DoStopTutorial();
      SetPauseButtonActive(true);
    }

    protected override void StartTutorial() {
      StartCoroutine(DoTutorial());
    }

    private IEnumerator DoTutorial() {
      // Captured before the initial wait, so the mojo lesson follows the leftmost viking present
      // when the tutorial starts.
      var viking = PausableSingleton<Stage>.Instance.Registry.FindViking(
        new UnitSideMatcher(UnitSide.Vikings, TargetingSelectionType.Leftmost, null, null));

      yield return new WaitForSeconds(initialWait);

      var slotGrid = new Grid(grid);
      if (!PausableSingleton<Stage>.Instance.Registry.IsReserved(slotGrid) &&
          ArmyService.FindCurrentArmyData.Units.Contains(unitRule)) {
        PausableSingleton<Pause>.Instance.PauseCount++;
        LimitInteractionArea(new Grid(grid));
        yield return StartCoroutine(ShowUnit("TUTORIAL_USE_SLINGSHOT_GUIDE", unitRule, grid));
        ClearInteractionArea();
        PausableSingleton<Pause>.Instance.PauseCount--;
      }
      else {
        SetUnitButtonActive(unitRule, true);
      }

      yield return WaitUntilUnitIsDead(viking);

      // Position and reward are read right after the death, before the one-second delay, and then
      // reused for the harvest effect.
      var vikingPosition = viking.Position;
      var mojoAmount = viking.Rule.Enemy.MojoReward;
      yield return WaitForSeconds(1f);

      PausableSingleton<Pause>.Instance.PauseCount++;
      yield return StartCoroutine(ShowMojo(vikingPosition, mojoAmount));
      PausableSingleton<Pause>.Instance.PauseCount--;

      SetPauseButtonActive(true);
      StartCoroutine(ShowDefendLaneTips(readyTimer, tipsDuration));

      yield return StartCoroutine(ForceCurrentUltimate());
    }

    /// <summary>
    /// Plays the harvest effect and reveals the mojo display hidden at setup. Half a second later
    /// it focuses the display and opens a TOP guide that closes on click without stopping time.
    /// FinishStart runs only after that guide closes.
    /// </summary>
    private IEnumerator ShowMojo(Vector3 position, int amount) {
      Singleton<MojoEffectManager>.Instance.Harvest(position, amount);
      SetMojoActive(true);
      yield return new WaitForSeconds(.5f);
      ShowTutorialAtMojo(false, false, true, false, null);
      yield return WaitForFocusToComplete();
      yield return OpenGuide("TUTORIAL_MOJO_GUIDE", TrollsModel.TutorialRules.GuidePosition.TOP, true, false);
      yield return WaitForGuideToClose();

      Singleton<TutorialFocus>.Instance.FinishStart();
    }
  }
}
