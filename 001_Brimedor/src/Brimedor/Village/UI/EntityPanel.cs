/*
 * Provides the shared behaviour of dialogs that show one upgrade with a preview and let the player
 * start it or jump to a required upgrade. Opening reads an UpgradeEntity context from the state
 * machine and hands it to the subclass, which fills the panel through the protected Initialize.
 * Starting an upgrade checks workers and cost, then listens for the matching UpgradeStarted event
 * to close the panel. Building upgrades clear the state stack and return to the village; other
 * types go back one step.
 */
using Brimedor.Preview;
using Brimedor.StateMachine;
using Polyglot;
using TrollsModel.Rules;
using UnityEngine;

namespace Brimedor.Village.UI
{
    /// <summary>
    /// Context placed on the state stack to tell the panel which upgrade and level to show.
    /// </summary>
    public class UpgradeEntity
    {
        public UpgradeRule UpgradeRule { get; set; }

        public int Level { get; set; }
    }

    public abstract class EntityPanel<T> : StateDialogSingleton<T> where T : class
    {
        [SerializeField]
        [RuleName("Upgrades", -1)]
        private string debugUpgradeRuleName;

        [SerializeField]
        private int debugUpgradeLevel;

        [SerializeField]
        private LocalizedText screenTitle;

        [SerializeField]
        private UpgradePreview preview;

        [SerializeField]
        private LocalizedText description;

        [SerializeField]
        private FSMState offState;

        [SerializeField]
        private BackButton backButton;

        public BackButton BackButton
        {
            get { return backButton; }
            set { backButton = value; }
        }
        

        public UpgradeRule UpgradeRule { get; set; }

        public static bool CanOpen(VillageEntity villageEntity)
        {
            if (villageEntity == null) return false;
            return CanOpen(villageEntity.Upgrade);
        }

        public static bool CanOpen(Upgrade upgrade)
        {
            if (upgrade == null) return false;
            bool canUpgrade = Singleton<Upgrades>.Instance.CanUpgrade(upgrade);
            RequiredUpgrade required = Singleton<Upgrades>.Instance.RequiredUpgrade(upgrade);
            // The panel can open when the upgrade can be done now or when it has a required
            // upgrade to point to.
            return canUpgrade || required!= null;
        }

        protected abstract void Initialize(UpgradeEntity upgrade);

        protected override void Open()
        {
            base.Open();

            object context = FSMStack.GetContext(Scene.State);
            UpgradeEntity upgradeEntity = context as UpgradeEntity;

            // Any other context is logged, and the subclass is not initialized.
            if (upgradeEntity == null)
            {
                Log.ErrorNullRef("EntityPanel", "UpgradeEntity", this);
                return;
            }

            Initialize(upgradeEntity);
        }

        protected void Initialize(UpgradeRule upgrade, int level, string titleKey)
        {
            UpgradeRule = upgrade;

            screenTitle.Key = titleKey;
            description.Key = upgrade.DescLocalizationKey;

            // The previous preview is put back before a new one is created, and the dialog's
            // renderer list is reset to hold only this preview's material effect.
            preview.Put();
            preview.UpgradeRule = upgrade;
            preview.Create(level, PlayerEntityService.PrefabLevel(upgrade, level), 0);
            DialogPanel.ClearRenderers();
            DialogPanel.AddRenderer(preview.MaterialEffect);
        }

        protected void OnShow()
        {
            Singleton<Sound>.Instance.PlayClick();
            Tutorial.TutorialController.HideArrow();
            bool building = UpgradeRule.Type == UpgradeType.Building;
            Upgrade upgrade = Singleton<Upgrades>.Instance.Upgrade(UpgradeRule);
            // Finds the upgrade that has to be met first, closes this panel, then selects that
            // rule in the village.
            UpgradeRule metRule = Singleton<Upgrades>.Instance.RequiredUpgradeRule(upgrade);

            ClosePanel(building, () => Singleton<VillageEntityPanel>.Instance.SelectUpgrade(metRule));
        }


        protected void OnUpgrade()
        {
            if (UpgradeRule == null) return;
            Singleton<Sound>.Instance.PlayClick();
            Tutorial.TutorialController.HideArrow();
            int workersAvailable = Singleton<Upgrades>.Instance.AvailableWorkers(UpgradeRule.Type);

            // With no free worker for this upgrade type, the player is sent to the worker-busy
            // screen and nothing starts.
            if (workersAvailable <= 0) {
                SceneService.LoadWorkerBusy(this, UpgradeRule.Type);
                return;
            }

            Upgrade data = Singleton<Upgrades>.Instance.Upgrade(UpgradeRule);
            CurrencyValue cost = Singleton<Upgrades>.Instance.UpgradeCost(data);

            if (cost.CanAfford()) {
                StartUpgradeAndClosePanel(data);
            }
            else {
                // When the cost can't be afforded, the popup gets the same start step as its
                // callback.
                Singleton<PopupService>.Instance.ShowCantAffordPopup(cost, () => StartUpgradeAndClosePanel(data));
            }
        }

        private void StartUpgradeAndClosePanel(Upgrade data)
        {
            // Subscribes before StartUpgrade, so any UpgradeStarted event that it raises is
            // already handled.
            StartUpgradeInternal();
            Singleton<Upgrades>.Instance.StartUpgrade(data);
        }

        private void OnUpgradeStarted(Upgrade obj)
        {
            UpgradeRule upgradeRule = Upgrades.UpgradeRule(obj);
            // The reference comparison means only the event for this panel's own rule closes it;
            // the handler unsubscribes itself so it acts once.
            if ((object)upgradeRule == UpgradeRule)
            {
                Upgrades.UpgradeStarted -= OnUpgradeStarted;
                ClosePanel(upgradeRule.Type == UpgradeType.Building, () => BuildingService.SelectBuilding(this, UpgradeRule));
            }
        }

        protected virtual void StartUpgradeInternal()
        {
            // Removing first keeps one subscription however often this runs; an override that
            // skips this call loses the close-on-start behaviour.
            Upgrades.UpgradeStarted -= OnUpgradeStarted;
            Upgrades.UpgradeStarted += OnUpgradeStarted;
        }

        private void ClosePanel(bool isBuilding, System.Action buildingDone = null)
        {

            if (isBuilding) {
                ClearStackAndLoadVillage(buildingDone);
            }
            else {
                GoBack();
            }
        }

        private void GoBack()
        {
            FSMService.GoBackInStack();
        }

        private void ClearStackAndLoadVillage(System.Action done = null)
        {
            FSMService.ClearStack();
            ShowVillage(done);
        }

        private void ShowVillage(System.Action done = null)
        {
            // Skips the transition when the off state is already current, and runs the callback
            // afterwards either way.
            if (!offState.IsCurrentState)
            {
                FSMService.Go(offState);
            }

            if (done != null)
            {
                done();
            }
        }
    }
}
