/*
 * Builds one pooled slot button per army slot of the configured upgrade type and routes the
 * buttons' click, press and release callbacks to the panel's public EntityClicked, EntityPressed
 * and EntityReleased actions. Each enable returns the previous buttons to the pool and builds a
 * fresh set from the ArmyService rules. SelectedButton is the shared selection: a click or press
 * sets it, and a matching release or disabling the panel clears it. isWaitingForRelease pairs each
 * release with an earlier press.
 */
using System.Collections.Generic;
using JetBrains.Annotations;
using Brimedor;
using Brimedor.Army;
using Brimedor.StateMachine;
using UnityEngine;
using UnityEngine.UI;
using TrollsModel.Rules;

namespace Brimedor
{
public class EntitySlotPanel : BehaviourExt
{
    [SerializeField]
    private FSMDesc gridFSM;

    [SerializeField]
    private GameObject buttonPrefab;

    [SerializeField]
    private Transform buttonContent;

    [SerializeField]
    private UpgradeType entityType;
    public UpgradeRule SelectedEntityRule
    {
        get
        {
            return SelectedButton != null ? SelectedButton.Rule : null;
        }
    }

    public System.Action<UpgradeRule> EntityClicked;

    public System.Action<UpgradeRule> EntityPressed;

    public System.Action<UpgradeRule> EntityReleased;

    /// <summary>
    /// Set by a press and cleared by the matching release, so a release with no press before it
    /// fires nothing.
    /// </summary>
    private bool isWaitingForRelease;

    private SlotButton selectedButton;

    private readonly List<SlotButton> slotButtons = new List<SlotButton>();

    public SlotButton SelectedButton
    {
        get
        {
            return selectedButton;
        }
        set
        {
            selectedButton = value;
        }
    }

    #region Life Cycle

    [UsedImplicitly]
    public void OnEnable()
    {
        DestroyButtonSlots();
        CreateButtonSlots();
    }

    private void DestroyButtonSlots()
    {
        // Walks backwards so that RemoveAt does not shift entries not yet visited; null entries
        // are logged, skipped and left in the list.
        for (int i = slotButtons.Count - 1; i >= 0; i--)
        {
            var slotButton = slotButtons[i];
            if (slotButton == null)
            {
                Log.ErrorNullRef("SlotButtonPanel", "slotButtons[" + i + "]", this);
                continue;
            }

            UnityEngine.GameObject gameObj = slotButton.GameObject;
            if (gameObj == null)
            {
                Log.ErrorNullRef("SlotButtonPanel", "slotButtons[" + i + "].GameObject", this);
                continue;
            }

            PoolService.Put(buttonPrefab, gameObj);
            slotButtons.RemoveAt(i);
        }
    }

    private void CreateButtonSlots()
    {
        var maxArmySize = ArmyService.GetMaxArmySize(entityType);

        // Counts down from the highest slot index, so a max size of 3 adds buttons for indices 2,
        // 1 and 0 in that order; an index with no rule gets no button.
        for (int j = maxArmySize - 1; j >= 0; j--)
        {
            var upgradeRule = ArmyService.FindRule(entityType, j);
            if (upgradeRule == null)
            {
                continue;
            }

            var button = PoolService.Get<SlotButton>(buttonPrefab, buttonContent);
            button.Panel = this;
            button.Index = j;
            // The panel's handlers are assigned rather than added, so a pooled button reused here
            // drops any callbacks from an earlier owner.
            button.ClickEvent = OnSlotButtonClick;
            button.PressEvent = OnSlotButtonPressed;
            button.ReleaseEvent = OnSlotButtonReleased;
            button.ArmySelection = false;
            button.Rule = upgradeRule;
            button.Initialize();

            slotButtons.Add(button);
        }
    }

    [UsedImplicitly]
    public void OnDisable()
    {
        SelectedButton = null;
    }

    #endregion Life Cycle

    private void OnSlotButtonClick(SlotButton button)
    {
        if (!enabled || !gameObject.activeInHierarchy)
        {
            return;
        }

        OnSlotButtonCardClick(button);
    }

    /// <summary>
    /// Recharging buttons are ignored. An unaffordable hard-currency card opens the gem shop with
    /// that card's cost, and any other unaffordable card does nothing. Otherwise the button becomes
    /// selected even when no EntityClicked handler is attached.
    /// </summary>
    private void OnSlotButtonCardClick(SlotButton button)
    {
        if (button.IsRecharging)
        {
            return;
        }

        if (!button.CanAffordCard)
        {
            if (button.UpgradeType == UpgradeType.HardCurrency)
            {
                SceneService.LoadGemShop(this, PlayerEntityService.GetCost(button.Rule));
                return;
            }
            return;
        }

        SelectedButton = button;
        if (EntityClicked != null)
        {
            if (button.EntityName != null)
            {
                EntityClicked(button.Rule);
                return;
            }
            Log.ErrorNullRef("SlotButtonPanel", "SelectedButton.Card", this);
            return;
        }
    }

    private void OnSlotButtonPressed(SlotButton button)
    {
        if (!enabled || !gameObject.activeInHierarchy ||
            button.EntityName == null)
        {
            return;
        }

        // Army-selection buttons neither select a slot nor start a press.
        if (button.ArmySelection)
        {
            return;
        }

        isWaitingForRelease = true;

        SelectedButton = button;

        if (EntityPressed != null)
        {
            EntityPressed(button.Rule);
        }
    }

    private void OnSlotButtonReleased(SlotButton button)
    {
        if (!enabled || !gameObject.activeInHierarchy ||
            button.EntityName == null)
        {
            return;
        }

        // Acts only for the button that was pressed, so pressing one slot and releasing over
        // another fires nothing and keeps the selection.
        if (button.ArmySelection ||
            SelectedButton != button ||
            !isWaitingForRelease)
        {
            return;
        }

        isWaitingForRelease = false;

        SelectedButton = null;

        if (EntityReleased != null)
        {
            EntityReleased(button.Rule);
        }
    }

    /// <summary>
    /// Compares each button's rule UpgradedEntityName with the given name and returns the first
    /// button that matches.
    /// </summary>
    public SlotButton FindSlotButton(string entityName)
    {
        return slotButtons.FindFirstOrDefault((arg1) => FindButton(arg1, entityName));
    }

    private bool FindButton(SlotButton arg1, string entityName)
    {
        return arg1.Rule.UpgradedEntityName == entityName;
    }
}
}
