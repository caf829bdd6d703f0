/*
 * Guides the player to place the unit named by unitRule at grid on the level named levelName.
 * Setup hides that unit's button and the pause button, and DoTutorial waits initialWait seconds.
 * The guided placement runs only when the slot is unreserved and the current army has the unit.
 * Afterwards DoTutorial re-enables pause and starts the defend-lane tips alongside the ultimate
 * prompt.
 */
using System.Collections;
using System.Linq;
using Brimedor.Army;
using TrollsModel;
using TrollsModel.Rules;
using UnityEngine;
using Random = UnityEngine.Random;

namespace Brimedor.Tutorial {
  public class RockTutorialStage : TutorialStage {
    [SerializeField] private float initialWait = 1f;
    [SerializeField] private string levelName = "Forest1_2";
    [SerializeField] [RuleName("Units")] private string unitRule = "TrollRockShield";
    [SerializeField] private Vector2 grid = new Vector2(4f, 2f);
    [SerializeField] private float readyTimer = 3f;
    [SerializeField] private float tipsDuration = 5f;

    protected override bool ShouldPlayThisTutorial(LevelRule levelRule) {
      return levelRule.Name == levelName;
    }

    protected override void SetupTutorial() {
      SetUnitButtonActive(unitRule, false);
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
      var viking = PausableSingleton<Stage>.Instance.Registry.FindViking(
        new UnitSideMatcher(UnitSide.Vikings, TargetingSelectionType.Leftmost, null, null));

      yield return new WaitForSeconds(initialWait);

      var slotGrid = new Grid(grid);
      // If the slot is already reserved or the army lacks the unit, the guided placement is
      // skipped and only the unit button comes back.
      if (!PausableSingleton<Stage>.Instance.Registry.IsReserved(slotGrid) &&
          ArmyService.FindCurrentArmyData.Units.Contains(unitRule)) {
        // Raises the shared pause counter for the whole guide; the matching decrement follows
        // ShowUnit, and the two must stay paired.
        PausableSingleton<Pause>.Instance.PauseCount++;
        LimitInteractionArea(new Grid(grid));
        yield return StartCoroutine(ShowUnit("TUTORIAL_USE_ROCK_GUIDE", unitRule, grid));
        ClearInteractionArea();
        PausableSingleton<Pause>.Instance.PauseCount--;
      }
      else {
        SetUnitButtonActive(unitRule, true);
      }

      SetPauseButtonActive(true);
      StartCoroutine(ShowDefendLaneTips(readyTimer, tipsDuration));

      yield return StartCoroutine(ForceCurrentUltimate());
    }
  }
}
