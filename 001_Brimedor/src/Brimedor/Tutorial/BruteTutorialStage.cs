/*
 * Pauses play once to prompt a brute's active ability. DoTutorial polls every frame until some
 * lane is undefended and exactly one brute is on the field, then blocks input, pauses gameplay and
 * marks cell (0, lane). It then waits for any troll ability to fire before clearing the marker and
 * resuming.
 */
using System.Collections;
using System.Linq;

using TrollsModel.Rules;

using UnityEngine;

using Random = UnityEngine.Random;

namespace Brimedor.Tutorial {
  public class BruteTutorialStage : TutorialStage {
    private const string BruteName = "TrollFighterBrute";
    private readonly UnitNameMatcher BruteMatcher = new UnitNameMatcher(UnitSide.Trolls, BruteName);

    protected override bool ShouldPlayThisTutorial(LevelRule levelRule) {
      return false;
    }

    protected override void StartTutorial() {
      StartPausableCoroutine(DoTutorial());
    }

    private IEnumerator DoTutorial() {
      bool fired;

      while (true) {
        // Looks only at vikings whose Grid.x is 2 or less; -1 means no lane qualified this frame.
        int lane = FindUndefendedLane(2);
        if (0 <= lane) {
          var brutes = PausableSingleton<Stage>.Instance.Registry.FindTrolls(BruteMatcher).ToList();
          if (brutes.Count == 1) {
            BlockInteractionArea();
            PauseGameplay();
            LimitInteractionArea(new Grid(0, lane));

            fired = false;
            MainGuiConnect.TrollActiveAbilityFired += (troll, grid) => { fired = true; };
            while (!fired) {
              yield return null;
            }
            ClearInteractionArea();
            ResumeGameplay();

            yield break;
          }
        }
        yield return null;
      }
    }
  }
}
