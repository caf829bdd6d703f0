/*
 * Teaches placing the unit named by unitRule on the level named by levelName. Setup hides that
 * unit's button and the pause button. Once started, DoTutorial waits initialWait seconds and
 * guides the player to place the unit at grid when that slot is free and the army includes it. It
 * then restores the pause button and runs the defend-lane tips alongside the ultimate prompt.
 */
using System.Collections;
using System.Linq;
using Brimedor.Army;
using TrollsModel;
using TrollsModel.Rules;
using UnityEngine;
using Random = UnityEngine.Random;

namespace Brimedor.Tutorial {
  public class EmmaTutorialStage : TutorialStage {
    [SerializeField] private float initialWait = 1f;
    [SerializeField] private string levelName = "Forest1_3";
    [SerializeField] [RuleName("Units")] private string unitRule = "TrollEmmaTrilane";
    [SerializeField] private Vector2 grid = new Vector2(0f, 2f);
    [SerializeField] private float readyTimer = 3f;
    [SerializeField] private float tipsDuration = 5f;

    protected override bool ShouldPlayThisTutorial(LevelRule levelRule) {
      return levelRule.Name == levelName;
    }

    protected override void SetupTutorial() {
      SetUnitButtonActive(unitRule, false);
      SetPauseButtonActive(false);
    }

    /// <summary>
    /// Restores the pause button hidden in SetupTutorial when the level ends before DoTutorial
    /// re-enables it itself.
    /// </summary>
    protected override void DoStopTutorial() {
      base.DoStopTutorial();
      SetPauseButtonActive(true);
    }

    protected override void StartTutorial() {
      StartCoroutine(DoTutorial());
    }

    private IEnumerator DoTutorial() {
      yield return new WaitForSeconds(initialWait);

      var slotGrid = new Grid(grid);
      if (!PausableSingleton<Stage>.Instance.Registry.IsReserved(slotGrid) &&
          ArmyService.FindCurrentArmyData.Units.Contains(unitRule)) {
        // PauseCount is a counter, so this increment must be undone below once ShowUnit finishes.
        PausableSingleton<Pause>.Instance.PauseCount++;
        LimitInteractionArea(slotGrid);
        yield return StartCoroutine(ShowUnit("TUTORIAL_USE_EMMA_GUIDE", unitRule, grid));
        ClearInteractionArea();
        PausableSingleton<Pause>.Instance.PauseCount--;
      }
      else {
        // Without the guided placement, this hands back the unit button hidden in SetupTutorial.
        SetUnitButtonActive(unitRule, true);
      }

      SetPauseButtonActive(true);
      StartCoroutine(ShowDefendLaneTips(readyTimer, tipsDuration));

      yield return StartCoroutine(ForceCurrentUltimate());
    }
  }
}
