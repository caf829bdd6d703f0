/*
 * Turns grid, background and card input into actions on the grid state machine. GridClick events
 * and the slot panels' press, release and click events arrive here and are dispatched on gridFSM's
 * current state. Troll presses lead to selecting a troll and targeting its ability, card presses
 * to placing trolls or casting spells, and the sell state to selling. Selection, drag previews and
 * selected buttons are cleared when the machine leaves the state that set them. Panel handlers are
 * attached on level start and detached on level end.
 */
using System;
using Brimedor;
using Brimedor.StateMachine;
using TrollsModel.Rules;
using UnityEngine;

/// <summary>
/// Handles mouse specific logic. This class talks to FiniteStateMachine and GridClick(Listens to mouse events). 
/// </summary>

public class MainGuiConnect : PausableSingleton<MainGuiConnect>
{
    /// <summary>
    /// Invoked with the troll and the target grid after a selected troll's ability fires, and only
    /// when a listener is attached.
    /// </summary>
    public static Action<Troll, Grid> TrollActiveAbilityFired;


    [SerializeField]
    private EntitySlotPanel trollSlotPanel;

    [SerializeField]
    private EntitySlotPanel spellSlotPanel;

    [SerializeField]
    private EntitySlotPanel ultimateSlotPanel;
    

    private Troll selectedTroll;

    [Audio]
    [SerializeField]
    private string placementAudioItemName;

    [SerializeField]
    [Audio]
    private string failAudioItemName;

    [SerializeField]
    private FSMDesc gridFSM;

    [SerializeField]
    private FSMState playFSM;    

    [SerializeField]
    private StateDesc offState;

    [SerializeField]
    private StateDesc targetAbility;

    [SerializeField]
    private StateDesc placeTroll;

    [SerializeField]
    private StateDesc targetSpell;    

    [SerializeField]
    private StateDesc sellTroll;

    [SerializeField]
    private StateDesc trollPressed;

    [SerializeField]
    private StateDesc normal;

    /// <summary>
    /// Set on a press that selects a draggable troll, so the next release does not fire or cancel
    /// at once. A drag clears it so the release after a drag is handled.
    /// </summary>
    private bool ignoreRelease;
    private bool isDown;
    private bool isBackgroundDown;

    public bool IgnoreRelease { get { return ignoreRelease; } private set { ignoreRelease = value; } }
    public bool IsDown { get { return isDown; } private set { isDown = value; } }
    public bool IsBackgroundDown { get { return isBackgroundDown; } private set { isBackgroundDown = value; } }

    private UpgradeRule SelectedTrollRule
    {
        get
        {
            return this.trollSlotPanel.SelectedEntityRule;
        }
    }

    public void Start()
    {
        GridClick.GridHover += OnGridHover;
        GridClick.GridPressed += OnGridPressed;
        GridClick.GridReleased += OnGridReleased;
        GridClick.GridDragged += OnGridDragged;
        GridClick.BackgroundPressed += OnBackgroundPressed;
        GridClick.BackgroundReleased += OnBackgroundReleased;
        FSMService.AddStateChangedListener(OnStateChanged, gridFSM);
        FSMService.AddFlagChangedListener(OnFlagChanged);
        Stage.LevelStartedEvent += StageOnLevelStartedEvent;
		// Removing first keeps exactly one subscription if Start runs again, since removing an
		// unattached handler does nothing.
		Stage.LevelEndedEvent -= StageOnLevelEndedEvent;
		Stage.LevelEndedEvent += StageOnLevelEndedEvent;
    }

    private void StageOnLevelStartedEvent(LevelRule levelRule)
    {
        // The troll panel also uses OnSpellSlotClicked, which picks placeTroll for troll rules.
        this.trollSlotPanel.EntityClicked += OnSpellSlotClicked;
        this.trollSlotPanel.EntityPressed += OnCardPressed;
        this.trollSlotPanel.EntityReleased += OnTrollCardReleased;

        this.spellSlotPanel.EntityClicked += OnSpellSlotClicked;
        this.spellSlotPanel.EntityPressed += OnCardPressed;
        this.spellSlotPanel.EntityReleased += OnSpellCardReleased;
        this.ultimateSlotPanel.EntityPressed += OnUltimateSlotClicked;
    }

    /// <summary>
    /// ClearSelection runs before the handlers are detached, and the state machine goes back to
    /// Normal.
    /// </summary>
    private void StageOnLevelEndedEvent(LevelRule levelDesc, LevelEndType levelEndType)
    {
        ClearSelection();
        RemoveSlotPanel(trollSlotPanel);
        RemoveSlotPanel(spellSlotPanel);
        RemoveSlotPanel(ultimateSlotPanel);
    }

    public void AddSlotPanel(UpgradeType entityType)
    {
        switch (entityType)
        {
            case UpgradeType.Troll:
            {

                break;
            }
            case UpgradeType.Spell:
            {

                break;
            }
            case UpgradeType.Ultimate:
            {
                break;
            }
        }
    }

    /// <summary>
    /// Detaches all five handlers from any panel. Removing one that was never attached has no
    /// effect.
    /// </summary>
    private void RemoveSlotPanel(EntitySlotPanel entitySlotPanel)
    {
        entitySlotPanel.EntityClicked -= OnSpellSlotClicked;
        entitySlotPanel.EntityPressed -= OnCardPressed;
        entitySlotPanel.EntityReleased -= OnTrollCardReleased;
        entitySlotPanel.EntityReleased -= OnSpellCardReleased;
        entitySlotPanel.EntityPressed -= OnUltimateSlotClicked;
    }

    private void OnGridHover(Grid obj)
    {
        // Hovering is treated the same as dragging, so it can start or cancel ability targeting.
        OnGridDragged(obj);
    }

    /// <summary>
    /// A null troll is logged and rejected. Otherwise a troll can be selected only while its active
    /// ability is ready.
    /// </summary>
    private bool IsTrollSelectable(Troll troll)
    {
        if (troll == null)
        {
            Log.ErrorNullRef("Input", "troll", this);
            return false;
        }

        var ai = troll.GetComponent<TrollAI>();
        return ai.IsActiveAbilityReady;
    }

    /// <summary>
    /// Fires a troll ability if required.
    /// </summary>
    /// <param name="grid"></param>    
    private void FireAbility(Grid grid)
    {
        
        if (SelectedTroll != null)
        {
            // The ability fires only inside the tutorial's interaction area, but the troll is
            // deselected either way.
            if (Singleton<TutorialPanel>.Instance.InInteractionArea(grid))
            {
                SelectedTroll.AI.OnAbility(grid);
                if (TrollActiveAbilityFired != null)
                {
                    TrollActiveAbilityFired(SelectedTroll, grid);
                }
            }
            SelectTroll(null, true);
        }
        else
        {
        }
        
        // Every path ends in the Normal state, even when no troll was selected.
        FSMService.Go(gridFSM, normal);
    }

    /// <summary>
    /// Fires a spell if required.
    /// </summary>
    /// <param name="position"></param>
    private void FireSpell(Vector2 position)
    {
        var spellRule = this.SelectedSpellRule;

        if (spellRule != null)
        {
            // The state changes before the spell is cast. The selected spell button is cleared
            // even when no rule was selected.
            FSMService.Go(gridFSM, "Normal");
            Stage.Instance.UseSpell(position, spellRule);
        }

        spellSlotPanel.SelectedButton = null;        
    }

    private UpgradeRule SelectedSpellRule
    {
        get
        {
            return this.spellSlotPanel.SelectedEntityRule;
        }
    }                  

    public Troll SelectedTroll
    {
        get { return this.selectedTroll; }
        private set { this.selectedTroll = value; }
    }

    private void OnGridPressed(Grid grid)
    {

		// Presses are ignored completely while pausable behaviour is paused.
		if (PausableCoroutineBehaviour.PauseAll)
		{
			return;
		}

		IgnoreRelease = false;		

		// IsDown records a press only in the Normal state or while the play state is current.
		if (gridFSM.CurrentState == normal || playFSM.IsCurrentState)
		{
			IsDown = true;
		}

		if (gridFSM.CurrentState == placeTroll && SelectedTrollRule != null)
		{
			Drag.Instance.DragEntity(SelectedTrollRule);
		}

	    if (gridFSM.CurrentStateName == "TargetSpell" && SelectedSpellRule != null)
	    {
		    Drag.Instance.DragSpell(SelectedSpellRule);
	    }

        
	    // The troll lookup is skipped when the stage has no registry yet, and a press on an empty
	    // grid stops here.
	    var troll = Stage.Instance.Registry != null ? Stage.Instance.Registry.FindTroll(Matchers.CreateGridMatcher(grid, UnitSide.Trolls, TargetingSelectionType.LivingTroll)) : null;	    

        if (troll == null)
        {
            return;
        }		        

		if (gridFSM.CurrentState == normal && IsTrollSelectable(troll))
        {            
			SelectTroll(troll, true);

			// The release that follows this press is skipped, so releasing on the same troll keeps
			// it in targeting mode.
			if (SelectedTrollIsDraggable)
			{
				IgnoreRelease = true;
			}

			if (SelectedTroll != null)
			{
				FSMService.Go(gridFSM, "TargetAbility");
				Drag.Instance.DragSpecialAbility(SelectedTroll.AI.ActiveAbility);
			}
		}
		else
		{
		}
    }

    public void OnGridReleased(Grid grid)
    {
        IsDown = false;

        // A skipped release only clears the flag. It still resets IsDown but does not stop the
        // drag.
        if (IgnoreRelease)
        {
            IgnoreRelease = false;
            return;
        }

        var currentState = gridFSM.CurrentState;
		        
		Drag.Instance.StopDrag();

        var troll = Stage.Instance.Registry.FindTroll(Matchers.CreateGridMatcher(grid, UnitSide.Trolls, TargetingSelectionType.LivingTroll));
        // This is true when the released grid holds the selected troll. It is also true when both
        // are null.
        var isTrollWithThisIndex = troll == SelectedTroll;

		if (currentState == trollPressed)
		{
			const string logName = "TrollPressed";

			if (SelectedTroll == null && troll == null)
			{
				Log.ErrorNullRef("Input", logName + " Both troll at this grid (" + grid + ") and selected troll is null", this);

				SelectTroll(null, true);
				FSMService.Go(gridFSM, normal);
				return;
			}

			if (isTrollWithThisIndex)
			{
	            if (SelectedTroll != null && IsTrollSelectable(SelectedTroll))
	            {
					FSMService.Go(gridFSM, "TargetAbility");
					Drag.Instance.DragSpecialAbility(SelectedTroll.GetComponent<TrollAI>().ActiveAbility);
	            }
			}
			else
			{
				FireAbility(grid);
			}
		}
		else if (currentState == targetAbility)
		{
			// Cancels when the release matches the troll's draggability. A draggable troll
			// released on itself (true equals true) is deselected, and released elsewhere fires at
			// that grid. A non-draggable troll fires only when released on its own grid.
			if (isTrollWithThisIndex == SelectedTrollIsDraggable)
			{
				SelectTroll(null, true);
				FSMService.Go(gridFSM, normal);
				return;
			}

			FireAbility(grid);
		}
        else if (currentState == targetSpell)
        {
            FireSpell(Stage.Instance.Field.ToWorld(grid));
        }
        else if (currentState == normal)
        {
            // In Normal a release selects the troll under the pointer. If it cannot be selected,
            // SelectedTroll ends up null and nothing else happens.
            SelectTroll(troll, true);

            if (SelectedTroll != null)
            {
                if (SelectedTrollIsDraggable)
                {
					FSMService.Go(gridFSM, targetAbility);
					Drag.Instance.DragSpecialAbility(SelectedTroll.GetComponent<TrollAI>().ActiveAbility);
                }
                else
                {
                    FireAbility(grid);
                }
            }                        
        }
        else if (currentState == placeTroll)
        {
            if (SelectedTrollRule != null)
            {
                AddTroll(SelectedTrollRule, grid);
            }
            else
            {
                Log.ErrorNullRef("Input", "SelectedTrollCardDesc: button: " + (trollSlotPanel.SelectedButton != null ? trollSlotPanel.SelectedButton.ToString() : "null") + ", rule: " + (trollSlotPanel.SelectedEntityRule != null ? trollSlotPanel.SelectedEntityRule.ToString() : "null"), this);
            }            
        }
        else if (currentState == sellTroll)
        {
            if (troll != null)
            {
                // An unsellable troll returns early, so the machine stays in the sell state.
                if (troll.Unsellable)
                {
                    return;
                }
                Stage.Instance.SellTroll(troll);
            }

			FSMService.Go(gridFSM, normal);
        }
    }

    /// <summary>
    /// Draggable means the selected troll's active ability has a targeting mode other than None.
    /// Any missing link in the chain from troll to targeting gives false.
    /// </summary>
    private bool SelectedTrollIsDraggable
    {
        get
        {
            Troll troll = this.SelectedTroll;
            if (!troll) return false;

            TrollAI ai = troll.AI;
            if (!ai) return false;

            Ability ability = ai.ActiveAbility;
            if (!ability) return false;

            AbilityRule rule = ability.Rule;
            if (null == rule) return false;

            TargetingRule targeting = rule.Targeting;
            if (null == targeting) return false;

            return targeting.Mode != TargetingType.None;
        }
    }

    public void OnGridDragged(Grid grid)
    {      
		// Placement and spell targeting drags are left to the Drag component.
		if (gridFSM.CurrentState == placeTroll || gridFSM.CurrentState == targetSpell)
		{
			return;
		}

		// Without a draggable selection, any drag or hover cancels the preview and returns to
		// Normal.
		if (!SelectedTrollIsDraggable)
		{
			Drag.Instance.StopDrag();
			FSMService.Go(gridFSM, normal);
			return;
		}

		if (IgnoreRelease)
		{
			IgnoreRelease = false;
		}

		// Dragging away from a pressed troll turns the press into ability targeting.
		if (gridFSM.CurrentState == trollPressed && SelectedTroll != null)
		{
			FSMService.Go(gridFSM, targetAbility);
			Drag.Instance.DragSpecialAbility(SelectedTroll.GetComponent<TrollAI>().ActiveAbility);
		}        
    }

    /// <summary>
    /// Returns true only when a new troll became selected. Passing the troll that is already
    /// selected changes nothing and returns false. Passing null or a troll that can't be selected
    /// only clears the current selection. When sendDeselectEvent is false, the old troll is dropped
    /// without being told it is no longer selected.
    /// </summary>
    public bool SelectTroll(Troll troll, bool sendDeselectEvent)
    {        
		if (troll != SelectedTroll)
		{
			if (SelectedTroll != null)
			{
				if (sendDeselectEvent)
				{
					SelectedTroll.Settings.Select(false);
				}

				SelectedTroll = null;
			}

			// A new selection also needs the tutorial to allow interaction.
			if (troll != null && IsTrollSelectable(troll) && Singleton<TutorialPanel>.Instance.InteractionAllowed())
			{
				SelectedTroll = troll;
				SelectedTroll.Settings.Select(true);
	            return true;
			}
	    }

        return false;
    }

    private void OnFlagChanged(FlagDesc flag, bool enabled)
    {
    }

    private void OnStateChanged(FSMDesc fsm, StateDesc toState)
    {
        if (fsm != gridFSM)
	    {
		    return;
	    }

        // Cleanup depends on the state being left: the ability selection, the troll card, or both
        // spell and ultimate buttons.
        var fromState = fsm.PreviousState;

		if (fromState == targetAbility && SelectedTroll != null)
		{
			SelectTroll(null, true);
		}

		if (fromState == placeTroll)
		{
			trollSlotPanel.SelectedButton = null;
		}        

		if (fromState == targetSpell)
		{
			spellSlotPanel.SelectedButton = null;
            ultimateSlotPanel.SelectedButton = null;
		}
    }

    public void OnBackgroundReleased()
    {
        IsBackgroundDown = false;
        // This writes the field directly, which has the same effect as IsDown.
        isDown = false;
        ClearSelection();
    }

    private void OnBackgroundPressed()
    {
        IsBackgroundDown = true;        
    }

    protected override void OnPaused()
    {
        // Pausing leaves any targeting or placement mode.
        if (!this.gridFSM.IsInDefaultState)
        {
            FSMService.Go(gridFSM, normal);
        }
    }

    private void OnSpellCardReleased(UpgradeRule rule)
    {   
        // The buttons are cleared and the state is reset before casting, whether or not the
        // release position is valid.
        this.spellSlotPanel.SelectedButton = null;
        this.ultimateSlotPanel.SelectedButton = null;
		FSMService.Go(gridFSM, normal);
        
        if (this.IsSpellValidAtPosition())
        {
            var position = Layout.Instance.MouseToWorld();
            Stage.Instance.UseSpell(position, rule);
        }

        IsBackgroundDown = false;
		Drag.Instance.StopDrag();            
    }

    /// <summary>
    /// The mouse must be inside the layout, on a stage grid, and within the tutorial's interaction
    /// area.
    /// </summary>
    public bool IsSpellValidAtPosition()
    {
        if (!Layout.Instance.ContainsMouse())
        {
            return false;
        }

        var grid = Layout.Instance.MouseToGrid();

        if (!Stage.Instance.Contains(grid))
        {
            return false;
        }

        if (!TutorialPanel.Instance.InInteractionArea(grid))
        {
            return false;
        }

        return true;
    }

    private void OnCardPressed(UpgradeRule rule)
    {
        // Troll rules lead to placement. Every other rule type is handled as a spell.
        var newState = rule.Type == UpgradeType.Troll ? placeTroll : targetSpell;

		if (newState == placeTroll)
		{
			Drag.Instance.DragEntity(rule);
		}
        else
		{
            var spell = SpellService.GetCurrentSpellLevelRule(rule.Name);

            if (spell.Targeting != null)
            {
                Drag.Instance.DragSpell(rule);
            }
            else
            {
                // A spell without targeting is cast immediately at the origin, and the state stays
                // Normal.
                Stage.Instance.UseSpell(Vector2.zero, rule);
                newState = normal;
            }
		}

        // Pressing the card for the current state returns before IsBackgroundDown is set.
        if (gridFSM.CurrentState == newState)
        {
            return;
        }

		FSMService.Go(gridFSM, newState);
        IsBackgroundDown = true;
    }

    /// <summary>
    /// Attached to the ultimate panel's press event, so an ultimate is cast at the origin as soon
    /// as it is pressed.
    /// </summary>
    private void OnUltimateSlotClicked(UpgradeRule rule)
    {
        if (rule.Type == UpgradeType.Ultimate)
        {
            Stage.Instance.UseSpell(Vector2.zero, rule);
        }
    }

    private void OnSpellSlotClicked(UpgradeRule rule)
    {
		// Clicking the card of the current mode a second time toggles it off through
		// ClearSelection.
		if (rule.Type == UpgradeType.Ultimate)
		{
			return;
		}

	    var stateDesc = rule.Type == UpgradeType.Troll ? placeTroll : targetSpell;

	    if (gridFSM.CurrentState == stateDesc)
	    {
		    ClearSelection();
	    }
	    else
	    {
		    FSMService.Go(gridFSM, stateDesc);
		    Drag.Instance.DragEntity(rule);
	    }
    }

    private void AddTroll(UpgradeRule rule, Grid grid)
    {
        float trollIdleTime = Drag.Instance.TrollIdleTime;

        // The conditions short-circuit in order: tutorial area, stage bounds, then the placement
        // itself. A null result from Stage.AddTroll counts as a failed placement.
        if (Singleton<TutorialPanel>.Instance.InInteractionArea(grid) && Stage.Instance.Contains(grid) && Stage.Instance.AddTroll(rule, grid, false, trollIdleTime) != null)
        {
            Sound.Instance.PlayPlacement();
        }
        else
        {
            Sound.Instance.PlayPlacementFailed();
        }

        // The selection is cleared whether placement succeeded or failed.
        ClearSelection();
    }

    private void ClearSelection()
    {
        // Each reference is checked, so this can run at level end when the drag singleton or
        // panels may already be gone.
        if (Drag.HasInstance())
        {
            Drag.Instance.StopDrag();
        }

        if (this.trollSlotPanel != null)
        {
            this.trollSlotPanel.SelectedButton = null;
        }

        if (this.spellSlotPanel != null)
        {
            this.spellSlotPanel.SelectedButton = null;
        }

        if (this.ultimateSlotPanel != null)
        {
            this.ultimateSlotPanel.SelectedButton = null;
        }

        FSMService.Go(gridFSM, "Normal");
    }

    private void OnTrollCardReleased(UpgradeRule rule)
    {        
        // A card dropped on the grid places a troll only while the machine is still in PlaceTroll.
        if (gridFSM.CurrentStateName == "PlaceTroll")
        {
            var grid = Layout.Instance.MouseToGrid();            
            AddTroll(rule, grid);
        }
        else
        {
        }
        IsBackgroundDown = false;
    }
}
