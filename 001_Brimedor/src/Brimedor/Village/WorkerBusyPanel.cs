/*
 * Dialog for the upgrade whose type is in the static Context. It shows that upgrade's preview and
 * the source working on it: a worker, the Barracks or the WizardTower. It also shows a progress
 * slider refreshed every frame and either a collect button or a speed-up button. Open prefers a
 * completed upgrade of that type over one still in progress. Both buttons end in OnCollected,
 * which steps back in the state stack and loads the collect scene for the upgrade.
 */
using System.Linq;
using JetBrains.Annotations;
using Brimedor.Preview;
using Polyglot;
using TrollsModel.Rules;
using UnityEngine;

namespace Brimedor.Village
{
    public class WorkerBusyPanel : StateDialogSingleton<WorkerBusyPanel>
    {
        public WorkerBusyPanel() {}

        public Upgrade Upgrade { get; set; }
        public static UpgradeType Context { get; set; }

        [SerializeField] private LocalizedText title;
        [SerializeField] private LocalizedText upgradeTitle;
        [State("Brimedor")] [SerializeField] private ProgressSlider progressSlider;
        [SerializeField] private UpgradePreview preview;
        [SerializeField] private CurrencyButtonContent speedupButton;
        [SerializeField] private ButtonContent collectButton;
        [SerializeField] private UpgradePreview sourcePreview;

        protected override void Initialize()
        {
            base.Initialize();
            // Listeners are bound once in Initialize(). Each Open then only refreshes the content.
            speedupButton.SetListener(OnSpeedUpClick);
            collectButton.SetListener(OnCollectUpgrade);
        }

        protected override void Open()
        {
            base.Open();
            // Only the first matching upgrade is used, and completed ones are checked first. If
            // nothing matches, Upgrade keeps its previous value.
            foreach (var upgrade in Upgrades.Instance.CompletedUpgrades.Where(rule => rule.Type == Context))
            {
                Initialize(upgrade);
                return;
            }
            foreach (var upgrade in Upgrades.Instance.InProgressUpgrades.Where(rule => rule.Type == Context))
            {
                Initialize(upgrade);
                return;
            }
        }

        private void Initialize(Upgrade upgrade)
        {
            Upgrade = upgrade;
            var rule = upgrade.Rule;
            preview.Put();
            preview.UpgradeRule = rule;
            preview.Create(upgrade.Level, PlayerEntityService.PrefabLevel(rule, upgrade.Level), 0);
            sourcePreview.Put();
            // Worker upgrades show a worker source. Building upgrades show the Barracks, and magic
            // or dragon offspring upgrades show the WizardTower, each at its current prefab level.
            // Any other type keeps the previous title and creates no source preview.
            switch (upgrade.Type)
            {
                case UpgradeType.Worker:
                    title.Key = "WORKER_BUSY_TITLE";
                    sourcePreview.IsWorker = true;
                    sourcePreview.Create(0, 0, 0);
                    break;
                case UpgradeType.Building:
                    title.Key =  "BARRACKS_BUSY_TITLE";
                    var upgrade1 = Upgrades.Instance.Upgrade("Barracks");
                    sourcePreview.UpgradeRule = upgrade1.Rule;
                    sourcePreview.Create(0, PlayerEntityService.PrefabLevel(upgrade1.Rule, upgrade1.Level), 0);
                    break;
                case UpgradeType.Magic:
                case UpgradeType.DragonOffspring:
                    title.Key =  "WIZARDTOWER_BUSY_TITLE";
                    var upgrade2 = Upgrades.Instance.Upgrade("WizardTower");
                    sourcePreview.UpgradeRule = upgrade2.Rule;
                    sourcePreview.Create(0, PlayerEntityService.PrefabLevel(upgrade2.Rule, upgrade2.Level), 0);
                    break;
            }
            upgradeTitle.Key = upgrade.NameLocalizationKey;
            progressSlider.UpdateUpgrade(Upgrade);
            // Completed decides the buttons: collect is shown when it is true, speed-up when it is
            // false.
            collectButton.SetActive(upgrade.Completed);
            speedupButton.SetActive(!upgrade.Completed);
            speedupButton.UpdateButton(upgrade);
        }

        [UsedImplicitly]
        public void LateUpdate()
        {
            // Upgrade stays null until Open finds a match, so nothing is updated before then.
            if (Upgrade != null)
            {
                progressSlider.UpdateUpgrade(Upgrade);
            }
        }

        private void OnSpeedUpClick()
        {
           // The speed-up passes the same OnCollected callback as a normal collect.
           InProgress.SpeedUpIfWeCanAfford(Upgrade, OnCollected);
        }

        private void OnCollectUpgrade()
        {
            Upgrades.Instance.CollectUpgrade(Upgrade, OnCollected);
        }
        
        private void OnCollected()
        {
            Brimedor.StateMachine.FSMService.GoBackInStack();
            SceneService.LoadCollect(this, Upgrade, false);
        }
    }
}
