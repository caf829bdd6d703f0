/*
 * Shows the dialog that plays when an upgrade is collected: a preview of the upgraded entity with
 * its stats and skills, revealed in an animated sequence. The static Context must be set before
 * the panel opens, because Open builds the layout from it. The single button first skips the
 * animation to its end, then closes the panel. On close, the state machine goes back one step and,
 * for entity upgrades, the upgrade panel is told the collect has finished.
 */
using System;
using System.Collections;
using Brimedor.Preview;
using Brimedor.StateMachine;
using Polyglot;
using TrollsModel.Rules;
using UnityEngine;
using UnityEngine.Events;
using Object = UnityEngine.Object;

namespace Brimedor.Village.UI
{
    /// <summary>
    /// Carries the collected upgrade and whether it came from the entity upgrade flow.
    /// </summary>
    public class CollectPanelContext
    {
        public CollectPanelContext(Upgrade upgrade, bool entityUpgrade)
        {
            Upgrade = upgrade;
            EntityUpgrade = entityUpgrade;
        }

        public Upgrade Upgrade { get; set; }
        public bool EntityUpgrade { get; set; }


    }

    public class CollectPanel : StateDialogSingleton<CollectPanel>
    {
        [SerializeField]
        private Camera uiCamera;

        [SerializeField]
        private LocalizedText upgradeTitle;

        [SerializeField]
        private UpgradePreview preview;

        [SerializeField]
        private StatsPanel stats;

        [SerializeField]
        private SkillsPanel skills;

        [SerializeField]
        private Animator animator;

        [SerializeField]
        private ButtonContent button;

        [SerializeField]
        private UpgradeId debugUpgradeId = UpgradeId.Nergrit;

        [SerializeField]
        private int debugUpgradeLevel = 2;

        public static CollectPanelContext Context { get; set; }

        public bool IsEntityUpgrade { get; set; }

        public override IEnumerator Start()
        {
            while (WaitForRulesAndProgress.Wait)
            {
                yield return null; // wait at least a frame to be sure everything's initialized
            }

            // Starts hidden once rules and progress are ready.
            TurnOff();

        }

        private void UpdateLayout(CollectPanelContext context)
        {
            IsEntityUpgrade = context.EntityUpgrade;

            Upgrade upgrade = context.Upgrade;

            upgradeTitle.Key = upgrade.NameLocalizationKey;
            preview.UpgradeRule = upgrade.Rule;

            // The preview first shows the level before the collect; PlayAnimation later switches
            // it to the new level, giving a before-and-after view.
            int previewRuleLevel = upgrade.Level - 1;

            preview.Create(previewRuleLevel, PlayerEntityService.PrefabLevel(Context.Upgrade.Rule, previewRuleLevel), 0);
            stats.UpdateLayout(upgrade.Rule, upgrade.Level, true);
            skills.UpdateLayout(upgrade.Rule, upgrade.Level);

            // The first press jumps the animations to their end and rewires the button to close; a
            // second press closes the panel.
            button.SetListener(OnFinishAnimation);
        }

        private void OnFinishAnimation()
        {
            animator.SetTrigger("Finish");
            stats.Finish = true;
            skills.Finish = true;

            button.SetListener(ClosePanel);
        }

        protected override void Open()
        {
            stats.Hide();
            skills.Hide();
            UpdateLayout(Context);

            // Hands PlaySkillsAnimation to the base Open overload.
            Open(PlaySkillsAnimation);
        }

        protected override void Close()
        {
            base.Close();
            preview.Put();
            skills.Hide();
        }

        public void PlaySkillsAnimation()
        {
            StartCoroutine(PlayAnimation());
        }

        private IEnumerator PlayAnimation()
        {
            if (animator != null) {
                animator.SetTrigger("Reveal");
            } else { Log.ErrorNullRef("CollectPanel", "animator", this); }

            // Waits one second after the Reveal trigger before swapping the preview to the new
            // level. Stats and then skills play in turn, each waiting for the previous animation
            // to end, and only then does the button switch to closing.
            yield return new WaitForSeconds(1f);

            if (preview != null)
            {
                Upgrade upgrade = Context.Upgrade;
                preview.UpdateData(upgrade.Level, PlayerEntityService.PrefabLevel(upgrade.Rule, upgrade.Level), 0);
                preview.Collect();
            } else { Log.ErrorNullRef("CollectPanel", "preview", this); }

            if (stats != null) {
                yield return StartCoroutine(stats.PlayOpenAnimation());
            } else { Log.ErrorNullRef("CollectPanel", "stats", this); }


            if (skills != null) {
                yield return StartCoroutine(skills.PlayOpenAnimation());
            } else { Log.ErrorNullRef("CollectPanel", "skills", this); }

            if (button != null) {
                button.SetListener(ClosePanel);
            } else { Log.ErrorNullRef("CollectPanel", "button", this); }
        }

        private void ClosePanel()
        {
            FSMService.GoBackInStack();

            // The upgrade panel is notified only for entity upgrades and only if it exists.
            if (IsEntityUpgrade && Singleton<EntityUpgradePanel>.HasInstance()) {
                Singleton<EntityUpgradePanel>.Instance.UpgradeCollectFinished(Context.Upgrade);
            }
            
        }
    }
}
