/*
 * Opens level Tutorial1_1 with a welcome guide, then teaches casting spellName at grid and
 * triggering ultimateName, each under a raised pause counter with four-second gaps. It kills every
 * viking two seconds after the ultimate lesson. Setup mutes sound effects and hides the spell,
 * ultimate, recycle, mojo and pause controls.
 */
using System.Collections;
using Brimedor.Army;
using TrollsModel;
using TrollsModel.Rules;
using UnityEngine;

namespace Brimedor.Tutorial {
  public class SpellTutorialStage : TutorialStage {
    [SerializeField] [RuleName("Spells")] private string spellName = "TutorialPyroblast";
    [SerializeField] [RuleName("Spells")] private string ultimateName = "TutorialRagnarok";
    /// <summary>
    /// Spell target cell; without an inspector value it is (0, 0).
    /// </summary>
    [SerializeField] private Vector2 grid;

    /// <summary>
    /// Sound-effect volume saved at setup and restored once the welcome guide closes.
    /// </summary>
    private float soundVolume;

    protected override bool ShouldPlayThisTutorial(LevelRule levelRule) {
      return levelRule.Name == "Tutorial1_1";
    }

    protected override void SetupTutorial() {
      soundVolume = Singleton<Sound>.Instance.SfxVolume;
      Singleton<Sound>.Instance.SfxVolume = 0;
      SetSpellButtonActive(spellName, false);
      SetUltimateButtonActive(ultimateName, false);
      SetRecycleButtonActive(false);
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
      // Uses OpenGuide's defaults, so this guide closes on click and starts a pause while it is
      // open.
      yield return OpenGuide("TUTORIAL_WELCOME_GUIDE", TrollsModel.TutorialRules.GuidePosition.CENTER);
      yield return WaitForGuideToClose();
      Singleton<Sound>.Instance.SfxVolume = soundVolume;

      yield return WaitForSeconds(4f);

      PausableSingleton<Pause>.Instance.PauseCount++;
      yield return StartCoroutine(ShowSpellTutorial("TUTORIAL_USE_SPELL_GUIDE", spellName, grid));
      PausableSingleton<Pause>.Instance.PauseCount--;

      yield return WaitForSeconds(4f);

      PausableSingleton<Pause>.Instance.PauseCount++;
      yield return StartCoroutine(ShowUltimateTutorial(ultimateName, "TUTORIAL_USE_ULTIMATE_GUIDE",
                                                       TrollsModel.TutorialRules.GuidePosition.CENTER));
      PausableSingleton<Pause>.Instance.PauseCount--;

      yield return WaitForSeconds(2f);
      KillAllVikings();
    }
  }
}
