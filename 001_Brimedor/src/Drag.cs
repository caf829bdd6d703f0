/*
 * Keeps a single preview object, fx, for whatever is being dragged (a unit, a spell or a unit's
 * special ability), moves it with the mouse each frame and tints it by whether the target is
 * valid. DragEntity, DragSpell and DragSpecialAbility start a drag, and each first clears the
 * previous preview. StopDrag clears the preview, and Update also clears it once the grid FSM drops
 * the drag flag. unitRule decides how ClearDraggedObject returns fx to the pool. Update resets
 * grid-highlight suppression each frame, and an invalid unit position turns it back on.
 */
using JetBrains.Annotations;
using Brimedor;
using Brimedor.Army;
using Brimedor.StateMachine;
using TrollsModel.Rules;
using UnityEngine;

public class Drag : Singleton<Drag>
{
    [SerializeField]
    private FSMDesc gridFSM;

    [SerializeField]
    private FlagDesc dragTrollFlag;

    /// <summary>
    /// Non-null means fx is a pooled unit that must go back through PoolService.Put with this rule;
    /// null means fx is a visual effect or a plain object.
    /// </summary>
    private UnitRule unitRule;

    private SpellLevelRule draggedSpell;

    private UpgradeRule upgradeRule;

    private Ability draggedSpecialAbility;

    private AnimationState trollIdle;

    [SerializeField]
    private GridClick backgroundPanel;

    public float TrollIdleTime
    {
        get
        {
            // Gives -1 while no idle animation state is tracked, which is the case for anything
            // other than a unit dragged through DragTroll.
            return trollIdle ? trollIdle.normalizedTime : -1;
        }
    }

    public TargetingFlag DraggedAbilityVisualFlags
    {
        get
        {
            // Picks flags in order: the dragged ability, then the current level of a dragged
            // spell's upgrade rule, then draggedSpell, and TargetingFlag.All when none of them
            // applies.
            if (draggedSpecialAbility != null)
            {
                return draggedSpecialAbility.VisualFlags;
            }

            if (upgradeRule != null && upgradeRule.Type == UpgradeType.Spell)
            {
                SpellLevelRule currentSpell = SpellService.GetCurrentSpellLevelRule(upgradeRule.UpgradedEntityName);
                if (currentSpell != null && currentSpell.Targeting != null)
                {
                    return currentSpell.Targeting.VisualFlags;
                }
            }

            if (draggedSpell != null && draggedSpell.Targeting != null)
            {
                return draggedSpell.Targeting.VisualFlags;
            }

            return TargetingFlag.All;
        }
    }

    public void DragSpecialAbility(Ability specialAbility)
    {
        if (specialAbility == null)
        {
            Log.ErrorNullRef("Input.Drag", "specialAbility", this);
            return;
        }

        // Dragging the same ability again keeps the existing preview; a different ability replaces
        // it.
        if (!(draggedSpecialAbility == specialAbility))
        {
            // Dragging new object
            ClearDraggedObject();
            this.draggedSpecialAbility = specialAbility;

            AbilityRule abilityRule = specialAbility.Rule;
            // draggedSpecialAbility is already set at this point, so after this early return
            // Update still treats the ability as dragged but has no preview to move.
            if (abilityRule == null)
            {
                Log.ErrorNullRef("Input.Drag", "abilityRule", this);
                return;
            }

            // An ability with a targeting effect shows that effect at the ability's position, and
            // clearing unitRule makes ClearDraggedObject return it as a visual; otherwise a copy
            // of the ability's own unit is spawned and later pooled as a unit.
            if (abilityRule.Targeting != null && abilityRule.Targeting.Fx != null)
            {
                var effect = EffectRegistry.FindByName(abilityRule.Targeting.Fx.Visual);

                this.fx = PoolService.GetVisualEffect(effect, null, specialAbility.transform.position).GameObject;
                fx.SetDecolor();
                this.unitRule = null;
            }
            else
            {
                this.unitRule = specialAbility.Unit.UnitRule;

                var unitSettings = PoolService.Get(this.unitRule, null, Vector3.zero);
                this.fx = unitSettings.GameObject;
            }
        }
    }

	public void DragSpell(UpgradeRule rule)
	{
		// Repeating the drag for the same rule keeps the current preview.
		if ( upgradeRule == rule )
		{
			return;
		}

		ClearDraggedObject();

        upgradeRule = rule;

		draggedSpell = SpellService.GetCurrentSpellLevelRule( rule.UpgradedEntityName );
		// When no current level is found, upgradeRule stays set and no preview is created.
		if ( draggedSpell == null )
		{
			Log.Error("Input.Drag", ErrorCode.InputDraggedObjectListIsUnassigned, upgradeRule + ".Prefab is empty, cannot add spell.", "SpellLevelRule", null);
			return;
        }

        var fxRule = draggedSpell.Targeting.Fx;
        if (fxRule == null)
        {
            return;
        }

        // unitRule was cleared above, so this effect is later returned through the VisualEffect
        // path.
        fx = GameEffects.Instance.CreateVisual(null, null, fxRule);
    }

    /// <summary>
    /// Dispatches on the rule type; any type other than Unit or Spell is only logged.
    /// </summary>
    public void DragEntity(UpgradeRule rule)
    {
        if (rule.Type == UpgradeType.Unit)
        {
            DragTroll(rule);
        }
        else if (rule.Type == UpgradeType.Spell)
        {
            DragSpell(rule);
        }
		else
		{
			Log.Error("Input.Drag", ErrorCode.InputCannotDrag, rule + " cannot be dragged.", this);
		}
    }

    private void DragTroll(UpgradeRule rule)
    {
		if ( upgradeRule == rule )
		{
			return;
        }

        ClearDraggedObject();

        upgradeRule = rule;

        unitRule = UnitService.GetRule(rule);
        if ( unitRule != null )
        {
            // Spawns the unit under the mouse at the frontmost z, untinted, and remembers its idle
            // animation state for TrollIdleTime.
            var worldPos = Camera.main.ScreenToWorldPoint(Input.mousePosition);
            worldPos.z = ZSorter.GetFrontZ();

            var unitSettings = PoolService.Get(unitRule, null, worldPos);
            unitSettings.MaterialEffect.SetValues( Color.white, 0, 1 );

            this.fx = unitSettings.GameObject;
			trollIdle = this.fx.GetIdleState();
			UpdateTrollPosition();
		}
		else
		{
			Log.Error( "Input.Drag", ErrorCode.InputDraggedObjectListIsUnassigned, rule + ".Prefab is empty, cannot add unit.", "UnitRule", null );
		}
    }

    /// <summary>
    /// The pool return depends on unitRule, so it must run before unitRule is cleared at the end;
    /// otherwise a unit would be handled as a visual effect.
    /// </summary>
    private void ClearDraggedObject()
    {
        if (fx)
        {
            if (unitRule != null)
            {
                PoolService.Put(unitRule, fx.GetComponent<UnitSettings>());
            }
            else
            {
                var visualEffect = fx.GetComponent<VisualEffect>();
                if (visualEffect != null)
                {
                    PoolService.PutVisual(visualEffect);
                }
                else
                {
                    PoolService.Destroy(fx);
                }
			}

			fx = null;
		}

        trollIdle = null;

        upgradeRule = null;
        draggedSpecialAbility = null;

		DraggedSpell = null;
		unitRule = null;
	}

    public void StopDrag()
    {
        ClearDraggedObject();
    }

    private GameObject fx;

    /// <summary>
    /// Called by Unity engine.
    /// </summary>
    [UsedImplicitly]
    private void Update()
    {
        // Any active drag is torn down as soon as the grid FSM no longer has the drag flag.
        if (fx != null || upgradeRule != null || draggedSpecialAbility != null)
        {
            if (!gridFSM.HasFlag(dragTrollFlag))
            {
                // Canceled dragging. Stop showing.
                ClearDraggedObject();
            }
        }

        if (GridHighlights.HasInstance())
        {
            // Reset every frame so that suppression lasts only while UpdateDraggedTroll finds the
            // position invalid later in this same Update.
            GridHighlights.Instance.SuppressShowing = false;
        }

        // Abilities and units use the unit update and spells use the spell update; a unit rule
        // whose preview failed to spawn still reaches UpdateDraggedTroll.
        if (draggedSpecialAbility != null ||
            (upgradeRule != null && upgradeRule.Type == UpgradeType.Unit))
        {
            UpdateDraggedTroll();
        }
        else if (DraggedSpell != null)
        {
            UpdateDraggedSpell();
        }
    }

    #region DragSpell

    private void UpdateDraggedSpell()
    {
        var valid = MainGuiConnect.Instance.IsSpellValidAtPosition();
        var targetingFlag = DraggedSpell.Targeting.VisualFlags;
        var position = MouseTargetingToWorld(targetingFlag);

        // Row and column locks snap that coordinate to the world position of the grid cell under
        // the preview, while the other axis keeps following the mouse.
        if (DraggedSpell.Targeting.RowLock)
        {
            position.y = Stage.Instance.Field.ToWorld(Stage.Instance.Field.ToGrid(position)).y;
        }

        if ( DraggedSpell.Targeting.ColumnLock )
        {
            position.x = Stage.Instance.Field.ToWorld( Stage.Instance.Field.ToGrid( position ) ).x;
        }

        position.z = ZSorter.GetFrontZ();

        if (fx != null)
        {
            fx.transform.position = position;
            // Decolor amount 0 marks a valid spot and 1 an invalid one; the preview moves either
            // way.
            fx.SetDecolor(valid ? 0 : 1);
        }
    }

    #endregion

    private Vector3 MouseToWorld()
    {
        Vector3 mouse = Input.mousePosition;
        // Normalizes to viewport space and clamps, so a mouse at x 1200 on a 1000-pixel-wide
        // screen maps to 1.0, the right edge; z stays 0 from Input.mousePosition.
        mouse.x = Mathf.Clamp01(mouse.x / Screen.width);
        mouse.y = Mathf.Clamp01(mouse.y / Screen.height);
        mouse = Camera.main.ViewportToWorldPoint(mouse);

        return mouse;
    }

    private void UpdateDraggedTroll()
    {
        var valid = ValidTargetForTroll;
        var targetingFlag = draggedSpecialAbility != null ? draggedSpecialAbility.VisualFlags : TargetingFlag.Position;
        var position = MouseTargetingToWorld(targetingFlag);

        // A valid spot moves the preview and tints it white; an invalid spot tints it red, still
        // lets it follow the mouse and hides the grid highlights.
        if (valid)
        {
            if (fx != null)
            {
                fx.transform.position = position;
                fx.SetColor(Color.white);
                fx.SetDecolor();
            }
        }
        else
        {
            if (fx != null)
            {
                fx.SetColor(Color.red);
                fx.SetDecolor();
            }

            UpdateTrollPosition();

            if ( GridHighlights.HasInstance() )
            {
                GridHighlights.Instance.SuppressShowing = true;
            }
        }

        fx.ToggleRenderers(true);
    }

    private bool ValidTargetForTroll
    {
        get
        {
            // Checks in order: mouse inside the layout, cell on the stage, cell inside the
            // tutorial's interaction area, then either the ability's own validity test or, for
            // units, that the cell is not reserved.
            if (!Layout.Instance.ContainsMouse())
            {
                return false;
            }

            var gridOver = Layout.Instance.MouseToGrid();
            if (!Stage.Instance.Contains(gridOver))
            {
                return false;
            }

            if (!TutorialPanel.Instance.InInteractionArea(gridOver))
            {
                return false;
            }

            if (draggedSpecialAbility)
            {
                return draggedSpecialAbility.IsValid(new AbilityArgs { Grid = gridOver });
            }

            return !Stage.Instance.Registry.IsReserved(gridOver);
        }
    }

    public SpellLevelRule DraggedSpell
    {
        get
        {
            return draggedSpell;
        }
        set
        {
            draggedSpell = value;
        }
    }

    private Vector3 MouseTargetingToWorld(TargetingFlag targetingFlag)
    {
        Grid gridOver = Layout.Instance.MouseToGrid();
        Vector2 worldOver = Stage.Instance.Field.ToWorld(gridOver);

        Vector3 mouseWorld = this.MouseToWorld();

        // Each axis snaps to the hovered cell's world coordinate only when its flag bit is set, so
        // with only X set the preview sits on the cell's x but follows the mouse's y; z comes from
        // the hovered row's front layer.
        Vector3 world = new Vector3(
            (targetingFlag & TargetingFlag.X) == TargetingFlag.X ? worldOver.x : mouseWorld.x,
            (targetingFlag & TargetingFlag.Y) == TargetingFlag.Y ? worldOver.y : mouseWorld.y,
            ZSorter.GetFrontLayerZ(gridOver.y));

        return world;
    }

    private void UpdateTrollPosition()
    {
        var targetingFlag = draggedSpecialAbility != null ? draggedSpecialAbility.VisualFlags : TargetingFlag.Position;

        if (fx != null)
        {
            fx.transform.position = MouseTargetingToWorld(targetingFlag);
        }
    }
}
