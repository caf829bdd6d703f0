/*
 * Drives the pre-battle army screen: it lays out the player's troll, spell and ultimate slots
 * beside a row of enemy viking slots, then hands off to the game scene. UpdateLayout runs on each
 * Open; it returns every existing slot to the pool and rebuilds all of them from ArmyService and
 * the stage's generated level. While the screen is open it listens to
 * ArmyService.ArmySelectionChanged and refreshes only the slot whose index changed. Clicking a
 * player slot records that slot and opens the upgrade screen, and SelectUpgradeRule later writes
 * the chosen rule into the recorded slot's index.
 */
using Brimedor.StateMachine;
using JetBrains.Annotations;
using Polyglot;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using TrollsModel;
using UnityEngine;
using UnityEngine.UI;
using Random = UnityEngine.Random;

namespace Brimedor.Army
{
    using Rules = TrollsModel.Rules;
    using TutorialRules = TrollsModel.TutorialRules;
    // State in charge of showing trolls and vikings side by side and selecting, repositioning and re-ordering
    public class ArmySelection : StateDialogSingleton<ArmySelection>
    {
        [SerializeField] private FightButton fightButton;
        
        [SerializeField] private Image background;
        [SerializeField] private GameObject unitSlotPrefab;

        [SerializeField] private Transform trollslotContent;
        [SerializeField] private UnitPositionLayout trollSlotPositionsLayout;
        [SerializeField] private float trollSlotScale;

        [SerializeField] private Transform vikingSlotContent;
        [SerializeField] private UnitPositionLayout vikingSlotPositionsLayout;
        [SerializeField] private float vikingslotScale;

        [SerializeField] private GameObject spellSlotPrefab;
        [SerializeField] private Transform spellSlotContent;

        [SerializeField] private GameObject ultimateSlotPrefab;
        [SerializeField] private Transform ultimateSlotContent;
        [SerializeField] private ResourceLabel supplyCostText;

        [SerializeField]
        private LocalizedText levelTitleText;

        /// <summary>
        /// Slot clicked most recently; SelectUpgradeRule reads its Index, so a click must come
        /// first.
        /// </summary>
        private IUpgradeRuleContainer lastClickedRuleContainer;
        public FightButton FightButton { get { return fightButton; } set { fightButton = value; } }
        public Image Background { get { return background; } set { background = value; } }

        /// <summary>
        /// Live slot instances taken from PoolService; DestroyAllSlots empties each list back into
        /// the pool before a rebuild.
        /// </summary>
        private List<SelectionUnitSlot> trollSlots = new List<SelectionUnitSlot>(5);
        private List<GameObject> spellSlots = new List<GameObject>(2);
        private List<GameObject> ultimateSlots = new List<GameObject>(1);
        private List<SelectionUnitSlot> vikingSlots = new List<SelectionUnitSlot>(5);
        /// <summary>
        /// Scratch list of enemy rules for the viking row, cleared and refilled by CreateVikings.
        /// </summary>
        private readonly List<Rules.UnitRule> uniqueVikings = new List<Rules.UnitRule>(5);

        [UsedImplicitly]
        public override IEnumerator Start()
        {
            // Finishes only once both saved progress and the rule book report loaded, yielding one
            // frame per check.
            while (!GameProgress.IsLoaded) 
                yield return null;
            while (!global::Rules.IsLoaded)
                yield return null;
        }

        private void OnArmySelectionChanged(Rules.UpgradeType upgradeType, int slotIndex)
        {
            // Upgrade types not listed here are ignored.
            switch (upgradeType)
            {
                case Rules.UpgradeType.Unit: UpdateUnitSlot(slotIndex); break;
                case Rules.UpgradeType.Spell: UpdateSpellSlot(spellSlots, upgradeType, slotIndex); break;
                case Rules.UpgradeType.Ultimate: UpdateSpellSlot(ultimateSlots, upgradeType, slotIndex); break;
            }
        }

        private void UpdateSpellSlot(List<GameObject> slots, Rules.UpgradeType type, int index)
        {
            // An index past the created slots is ignored, e.g. a change for spell index 2 when
            // only spell slots 0 and 1 exist.
            if (index >= slots.Count)
                return;

            var slot = slots[index];
            if (slot == null) 
                return;

            var slotButton = slot.GetComponent<SlotButton>();
            if (slotButton == null) 
                return;

            // Re-reads the rule from saved army data and re-runs Initialize so the button shows
            // it.
            slotButton.Rule = ArmyService.FindRule(type, index);
            slotButton.Initialize();
        }

        private void UpdateUnitSlot(int index)
        {
            if (trollSlots.Count <= index) 
                return;

            var trollSlot = trollSlots[index];
            if (trollSlot == null) 
            {
                Log.ErrorNullRef("ArmySelection", "trollSlot", this);
                return;
            }

            // Assigning Rule makes the slot return its old unit model to the pool and spawn the
            // new one.
            trollSlot.Rule = ArmyService.FindRule(Rules.UpgradeType.Unit, index);
        }

        protected override void Open()
        {
            if (FadeToBlack.HasInstance())
                FadeToBlack.Instance.ShowGame();
			
            // Removing before adding keeps a single subscription when Open runs again without a
            // Close in between.
            ArmyService.ArmySelectionChanged -= OnArmySelectionChanged;
            ArmyService.ArmySelectionChanged += OnArmySelectionChanged;
			
            UpdateLayout();
            base.Open();
        }

        protected override void Close()
        {
            ArmyService.ArmySelectionChanged -= OnArmySelectionChanged;
            base.Close();
        }

        public void ShowTutorialAtFightButton(TutorialRules.TutorialActionRule action, string key)
        {
            if (FightButton.TutorialElement == null) 
            {
                Log.ErrorNullRef("DialogPanel", "FightButton.TutorialElement", this);
                return;
            }

            // The text key is passed only when the action asks for text; null shows the tutorial
            // without text.
            Tutorial.TutorialController.ShowTutorial(FightButton.TutorialElement, null, action.Force, action.Arrow, action.Focus, action.Tap, action.Text ? key : null);
        }

        public override void DoAction(TutorialRules.TutorialRule tutorial, TutorialRules.TutorialActionRule action)
        {
            base.DoAction(tutorial, action);
            if (action == null) 
                return;

            // The three slot-tab actions also point at the fight button, the upgrade, army and
            // creature tab ids do nothing here, and unknown ids are logged.
            switch (action.Id)
            {
                case TutorialRules.ActionId.BackButton: 
                    ShowTutorialAtBackButton(action, tutorial.TextLocalizationKey); 
                    break;
                case TutorialRules.ActionId.CloseButton: 
                    ShowTutorialAtCloseButton(action, tutorial.TextLocalizationKey); 
                    break;
                case TutorialRules.ActionId.UpgradeTab:
                    break;
                case TutorialRules.ActionId.ArmyTab:
                    break;
                case TutorialRules.ActionId.CreatureTab:
                    break;
                case TutorialRules.ActionId.FightButton: 
                case TutorialRules.ActionId.CreatureSlotTab:
                case TutorialRules.ActionId.SpellSlotTab:
                case TutorialRules.ActionId.UltimateSlotTab:
                    ShowTutorialAtFightButton(action, tutorial.TextLocalizationKey);
                    break;
                default: 
                    Log.Error("Tutorial", ErrorCode.NotImplemented, "action: " + action.Id + " not yet implemented"); 
                    break;
            }
        }

        public void UpdateLayout()
        {
            Levels.UpdateLevelTitle(Stage.Instance.LevelRule, levelTitleText);
            UpdateBackground();
            UpdateSlots();
            UpdateDebugText();
        }

        private void UpdateBackground()
        {
            Background.sprite = Levels.LoadBackground(Stage.Instance.GeneratedLevel, "ArmySelection");
        }

        private void UpdateDebugText()
        {
            var level = Stage.Instance.GeneratedLevel;
            if (level == null) 
                return;
            // Only the supply cost label is set here, from the login server's stage data; without
            // a generated level the label is left as is.
            var stageData = LoginServer.Stage;
            supplyCostText.Update(Rules.Currency.Supply, stageData.SupplyCost);
        }

        private float GetAverageVikingLevelInStage()
        {
            var level = Stage.Instance.GeneratedLevel;
            if (level == null) 
                return 0; // should NEVER happen...

            var levelSum = 0;
            // The divisor is the spawn count minus one, kept at least 1, and the sum is divided as
            // integers before the float return: levels 2, 4 and 6 give 12 / 2 = 6, and a single
            // spawn of level 5 gives 5 / 1 = 5.
            var levels = Mathf.Clamp(level.Spawns.Count - 1, 1, 99999);
            foreach (var spawn in level.Spawns) levelSum += spawn.Level;
            return levelSum / levels;
        }

        private void UpdateSlots()
        {
            // Every rebuild starts from empty lists, so slot counts follow the current level and
            // army limits.
            DestroyAllSlots();
            CreateAllSlots();
        }

        private static void CreateUnitSlots(GameObject unitSlotPrefab, Transform content, Facing facing, UnitPositionLayout layout, float scale, List<SelectionUnitSlot> slots, int max)
        {
            // layout.Positions needs at least max entries, or the indexing below throws.
            for (var i = 0; i < max; ++i)
            {
                var instancePiece = PoolService.Get(unitSlotPrefab, content);
                var unitSlot = instancePiece.GetComponent<SelectionUnitSlot>();
                unitSlot.Scale = scale;
                unitSlot.Index = i;
                unitSlot.Facing = facing;
                // The layout's z value sets both the depth and, floored, the sort order: z 2.7
                // gives sort order 2.
                unitSlot.SortOrder = Mathf.FloorToInt(layout.Positions[i].z);
                unitSlot.gameObject.SetLayerRecursively(LayerMask.NameToLayer("UI"));
                instancePiece.transform.localPosition = layout.Positions[i];
                slots.Add(unitSlot);
            }
        }

        private void DestroyAllSlots()
        {
            DestroySlots(spellSlotPrefab, spellSlots);
            DestroySlots(ultimateSlotPrefab, ultimateSlots);
            DestroySlots(unitSlotPrefab, trollSlots);
            DestroySlots(unitSlotPrefab, vikingSlots);
        }

        private void DestroySlots(GameObject prefab, List<GameObject> slots)
        {
            // Walks backwards so RemoveAt never shifts an entry not yet visited; each instance
            // goes back to the pool under the prefab it was taken with.
            for (var i = slots.Count - 1; i >= 0; --i)
            {
                var instance = slots[i];
                PoolService.Put(prefab, instance);
                slots.RemoveAt(i);
            }
        }

        private void DestroySlots(GameObject prefab, List<SelectionUnitSlot> slots)
        {
            for (var i = slots.Count - 1; i >= 0; --i)
            {
                var unitSlot = slots[i];
                PoolService.Put(prefab, unitSlot.gameObject);
                slots.RemoveAt(i);
            }
        }

        private void CreateAllSlots()
        {
            // Without a stage or generated level no slots are made and the screen stays empty.
            if (!Stage.HasInstance()) 
            {
                Log.WarnNullRef("ArmySelection", "Stage", null);
                return;
            }

          
            if (Stage.Instance.GeneratedLevel == null) 
            {
                Log.WarnNullRef("ArmySelection", "GeneratedLevel", null);
                return;
            }

            CreateTrolls();
            CreateSlots(ultimateSlotPrefab, ultimateSlotContent, Rules.UpgradeType.Ultimate, ultimateSlots);
            CreateSlots(spellSlotPrefab, spellSlotContent, Rules.UpgradeType.Spell, spellSlots);
            CreateVikings();
        }

        private void CreateTrolls()
        {
            // Troll slot count is the smaller of the layout's position count and the level's unit
            // limit, e.g. 5 positions and a limit of 3 give 3 slots.
            var maxUnits = Mathf.Min(trollSlotPositionsLayout.Positions.Count, ArmyService.GetMaxArmySize(Rules.UpgradeType.Unit));
            CreateUnitSlots(unitSlotPrefab, trollslotContent, Facing.Right, trollSlotPositionsLayout, trollSlotScale, trollSlots, maxUnits);
            for (var i = 0; i < trollSlots.Count; ++i)
            {
                var trollSlot = trollSlots[i];
                // ClickEvent is set before Rule because placing the unit also decides whether the
                // empty marker shows, and the marker only shows on slots with a click handler.
                trollSlot.ClickEvent = OnSlotClick;
                trollSlot.Rule = ArmyService.FindRule(Rules.UpgradeType.Unit, i);
            }
        }

        private void CreateVikings()
        {
            var spawns = Stage.Instance.GeneratedLevel.Spawns;
            uniqueVikings.Clear();
            // The viking row is capped by the troll layout's position count, so the viking layout
            // must have at least that many positions.
            var maxVikings = trollSlotPositionsLayout.Positions.Count;
            for (var i = 0; i < spawns.Count; ++i)
            {
                var spawn = spawns[i];
                var enemyRule = spawn.EnemyRule;
                if (enemyRule == null) 
                    continue;

                // Distinct enemy rules are gathered in spawn order until the cap is reached.
                if (!uniqueVikings.Contains(enemyRule)) 
                    uniqueVikings.Add(enemyRule);

                var vikingCount = uniqueVikings.Count;
                if (vikingCount == maxVikings) 
                    break;

                var wavesLeft = spawns.Count - 1 - i;
                var neededWaves = maxVikings - vikingCount;
                // Once the spawns still to come are no more than the free slots, all of them are
                // appended as they are, without the distinctness or null checks. With a cap of 5
                // and spawns A, B, A, C, the first pass sees 3 spawns left for 4 free slots, and
                // the list becomes A, B, A, C.
                if (wavesLeft <= neededWaves)
                {
                    for (var j = i + 1; j < spawns.Count; j++)
                    {
                        spawn = spawns[j];
                        enemyRule = spawn.EnemyRule;
                        uniqueVikings.Add(enemyRule);
                    }
                    break;
                }
            }

            // Entries past the cap are not shown.
            var max = Mathf.Min(maxVikings, uniqueVikings.Count);
            CreateUnitSlots(unitSlotPrefab, vikingSlotContent, Facing.Left, vikingSlotPositionsLayout, vikingslotScale, vikingSlots, max);

            for (var i = 0; i < vikingSlots.Count; ++i)
            {
                var viking = vikingSlots[i];
                // Viking slots get no click handler, so they never show the empty marker and their
                // clicks open no upgrade screen.
                viking.ClickEvent = null;
                viking.UnitRule = uniqueVikings[i];
            }
        }

        private void CreateSlots(GameObject prefab, Transform content, Rules.UpgradeType type, List<GameObject> list)
        {
            var max = ArmyService.GetMaxArmySize(type);
            // Spell slots are further limited to the number of selectable spells, e.g. a limit of
            // 2 with 1 selectable spell gives one slot.
            if (type == Rules.UpgradeType.Spell) 
                max = Mathf.Min(Singleton<SpellService>.Instance.Selectable.Count(), max);
            for (var i = 0; i < max; i++)
            {
                var instancePiece = PoolService.Get(prefab, content);
                var slotButton = instancePiece.GetComponent<SlotButton>();
                slotButton.Index = i;
                slotButton.ClickEvent = OnSlotClick;
                slotButton.Rule = ArmyService.FindRule(type, i);
                slotButton.ArmySelection = true;

                slotButton.gameObject.SetLayerRecursively(LayerMask.NameToLayer("UI"));

                // Initialize runs only after Index, Rule and the flags are set.
                slotButton.Initialize();

                list.Add(instancePiece);
            }
        }

        private void OnSlotClick(SelectionUnitSlot slotButton)
        {
            lastClickedRuleContainer = slotButton;
            // Unit slots always open the upgrade screen at the army selection location for units.
            SceneService.LoadEntityUpgrade(this, LocationType.ArmySelection, Rules.UpgradeType.Unit, false, slotButton.Rule);
        }

        private void OnSlotClick(SlotButton slotButton)
        {
            lastClickedRuleContainer = slotButton;
            // Spell and ultimate slots take their location from their own upgrade type.
            var location = PlayerEntityService.Location(slotButton.UpgradeType);
            SceneService.LoadEntityUpgrade(this, location, slotButton.UpgradeType, false, slotButton.Rule);
        }

        /// <summary>
        /// Writes the rule into the slot index recorded by the last click; ArmyService.Select then
        /// swaps or sets entries and fires change events that refresh the affected slots.
        /// </summary>
        public void SelectUpgradeRule(Rules.UpgradeRule rule)
        {
            // It is possible to unselect rule by selecting same again
            Singleton<ArmyService>.Instance.Select(lastClickedRuleContainer.Index, rule, rule.Type);
        }

        /// <summary>
        /// The order matters: the screen goes black, models are pooled while hidden, the dialog is
        /// popped so back navigation cannot reach it, memory is freed, and then the game scene
        /// loads and the stage's Play runs when loading is done.
        /// </summary>
        public IEnumerator FadeToBlackAndPlay()
        {
            // FadeToBlack
            yield return FadeToBlack.Instance.HideGame();

            // Return particles and units to PoolService
            for (var index = 0; index < trollSlots.Count; index++)
            {
                var slot = trollSlots[index];
                slot.PutUnit();
            }

            for (var index = 0; index < vikingSlots.Count; index++)
            {
                var slot = vikingSlots[index];
                slot.PutUnit();
            }

            // Remove ArmySelection from FSM so we cannot Pop back to it
            FSMStack.Pop(); // ArmySelection is the root dialog, we can just 'Pop' to remove this dialog

            // Try to free as many allocations from the old scenes as possible
            yield return Resources.UnloadUnusedAssets();
            // Forces a collection after unused assets are unloaded, before the game scene load
            // begins.
            GC.Collect();

            // Wait for UI scene to unload and Game scene to load
            yield return SceneService.LoadGame(this, done: PausableSingleton<Stage>.Instance.Play);
        }
    }
}
