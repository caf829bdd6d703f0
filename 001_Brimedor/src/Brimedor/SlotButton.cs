/*
 * Shows one army card and keeps it current. Initialize reads Rule to pick the icon and the cost,
 * so Rule and ArmySelection must be set before it runs; it then updates the layout once. In a
 * battle, Update repeats that layout every frame, covering the card by its recharge and disabling
 * it while it is unaffordable or recharging. The pointer handlers hand the card itself to whatever
 * subscribed to the three events.
 */
using System;
using Brimedor.Village.UI;
using TrollsModel.Rules;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

namespace Brimedor
{
    /// <summary>
    /// A card of the army: its icon, its cost and, in a battle, its recharge. Its pointer handlers
    /// (wired to the card's event trigger) raise the click, press and release events.
    /// </summary>
    public class SlotButton : BehaviourExt, IUpgradeRuleContainer
    {
        /// <summary>
        /// Left null, the matching handler below does nothing.
        /// </summary>
        public Action<SlotButton> ClickEvent;
        public Action<SlotButton> PressEvent;
        public Action<SlotButton> ReleaseEvent;

        [SerializeField]
        private ButtonContent button;

        [SerializeField]
        private Image icon;

        [SerializeField]
        private CurrencyContent cost;

        [SerializeField]
        private Image recharge;

        public UpgradeRule Rule { get; set; }

        public int Index { get; set; }

        public EntitySlotPanel Panel { get; set; }

        /// <summary>
        /// True on the army screen, where the card is chosen rather than played.
        /// </summary>
        public bool ArmySelection { get; set; }

        public UpgradeType UpgradeType
        {
            get { return Rule != null ? Rule.Type : UpgradeType.None; }
        }

        public string EntityName
        {
            get { return Rule != null ? Rule.UpgradedEntityName : null; }
        }

        public TutorialElement TutorialElement
        {
            get { return button.TutorialElement; }
        }

        public bool IsRecharging
        {
            // Never true on the army screen or for an empty slot; otherwise the game state is
            // asked on each read.
            get { return !ArmySelection && Rule != null && !GameState.GetRechargeProgress(Rule).Done; }
        }

        public bool CanAffordCard
        {
            // Always true on the army screen; in a battle, false while no stage exists.
            get { return ArmySelection || (Stage.HasInstance() && Stage.Instance.CanAfford(Rule)); }
        }

        public void SetActive(bool active)
        {
            GameObject.SetActive(active);
        }

        /// <summary>
        /// Shows the icon and cost of the rule; an empty slot shows neither.
        /// </summary>
        public void Initialize()
        {
            IIconName entity = null;
            if (Rule != null)
            {
                // Unit cards take their icon from the unit rule, every other type from the spell
                // rule.
                entity = Rule.Type == UpgradeType.Unit ? (IIconName)UnitService.GetRule(Rule) : SpellService.GetRule(Rule);
            }

            if (icon != null)
            {
                icon.sprite = entity != null ? SlotIcon.Get(entity) : null;
                icon.enabled = entity != null;
            }

            if (cost != null && Rule != null)
            {
                // Units cost Mojo and every other type Gems; an empty slot leaves the cost display
                // as it was.
                cost.UpdateLayout(Rule.Type == UpgradeType.Unit ? Currency.Mojo : Currency.Gem, PlayerEntityService.GetCost(Rule));
            }

            UpdateLayout();
        }

        /// <summary>
        /// Unity calls this each frame; on the army screen the card changes only through
        /// Initialize.
        /// </summary>
        public void Update()
        {
            if (!ArmySelection)
            {
                UpdateLayout();
            }
        }

        private void UpdateLayout()
        {
            if (recharge != null)
            {
                // The overlay shrinks as the recharge advances: at Percent 0.25 the fill is 0.75,
                // and it is 0 once done.
                recharge.fillAmount = IsRecharging ? 1f - GameState.GetRechargeProgress(Rule).Percent : 0f;
            }

            if (button != null && button.Button != null)
            {
                // Interactable only when the card is affordable and not recharging.
                button.Interactable = CanAffordCard && !IsRecharging;
            }
        }

        public void OnClick(BaseEventData eventData)
        {
            if (ClickEvent != null)
            {
                ClickEvent(this);
            }
        }

        public void OnPress(BaseEventData eventData)
        {
            if (PressEvent != null)
            {
                PressEvent(this);
            }
        }

        public void OnRelease(BaseEventData eventData)
        {
            if (ReleaseEvent != null)
            {
                ReleaseEvent(this);
            }
        }
    }
}
