/*
 * Shows one upgrade slot through a set of state components (in progress, collect, worker ready,
 * building ready, busy and hire worker), each filled by its own Update method. The in-progress and
 * completed paths store the upgrade and resolve its type from the upgrade rules. They then hand
 * the first matching village entity rule to the state component before initializing it.
 */
using JetBrains.Annotations;
using Brimedor.StateMachine;
using TrollsModel.Rules;
using UnityEngine;

namespace Brimedor.Village
{
    public class AvailableUpgradeEntry : BehaviourExt
    {

        [State("Brimedor.Village")]
        [SerializeField] private InProgress progress;
        [State("Brimedor.Village")]
        [SerializeField] private Collect collect;
        [State("Brimedor.Village")]
        [SerializeField] private WorkerReady workerReady;
        [State("Brimedor.Village")]
        [SerializeField] private BuildingReady buildingReady;
        [State("Brimedor.Village")]
        [SerializeField] private CurrentUpgradeState busy;
        [State("Brimedor.Village")]
        [SerializeField] private HireWorker hireWorker;

        public Upgrade Upgrade { get; set; }

        public UpgradeType Type
        {
            // Yields 0 when no rule is found for the current Upgrade.
            get
            {
                var rule = Upgrades.UpgradeRule(Upgrade);
                return rule != null ? rule.Type : 0;
            }
        }

        /// <summary>
        /// Only the in-progress state receives a per-frame call from here.
        /// </summary>
        [UsedImplicitly]
        public void LateUpdate()
        {
            progress.LateUpdate();
        }

        public void UpdateWorker()
        {
            workerReady.Initialize();
        }

        public void UpdateHireWorker()
        {
            hireWorker.Initialize();
        }

        public void UpdateBuilding(UpgradeType source)
        {
            buildingReady.UpgradeType = source;
            buildingReady.Initialize();
        }

        public void UpdateInProgress(Upgrade data)
        {
            // Upgrade must be set before Type is read, because Type looks up the rule for Upgrade.
            Upgrade = data;
            UpgradeType type = Type;
            var ruleSet = Rules.VillageEntities;
            // The rule may be null when no village entity lists this type.
            var rule = ruleSet.FindFirstOrDefault(entity => entity.Value.IsAnyUpgradeType(type));
            progress.VillageEntityRule = rule;
            progress.Upgrade = data;
            progress.Initialize();
        }

        public void UpdateCompleted(Upgrade data)
        {
            Upgrade = data;
            UpgradeType type = Type;
            var ruleSet = Rules.VillageEntities;
            var rule = ruleSet.FindFirstOrDefault(entity => entity.Value.IsAnyUpgradeType(type));
            collect.VillageEntityRule = rule;
            collect.Upgrade = data;
            collect.Initialize();
        }
    }
}
