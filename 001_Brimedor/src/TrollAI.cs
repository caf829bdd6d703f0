/*
 * Gives a troll unit one player-triggered ability, chosen by matching an ability's rule name to
 * the unit's ActiveAbilityType. The ability is cast on request at a grid and the mouse's world
 * position, and its readiness is mirrored onto the unit's animation each update.
 */
using UnityEngine;

public class TrollAI : AI
{
    private Ability activeAbility;

    public Troll Unit { get { return (Troll)base.Unit; } }

    public Ability ActiveAbility
    {
        get { return activeAbility; }
    }

    public bool IsActiveAbilityReady
    {
        get 
        {
            if (Unit.Stunned)
            {
                return false;
            }          

            // A stun overrides everything. Otherwise abilities must not be disabled, and the
            // ability must exist and be ready.
            return !AbilityDisabled && activeAbility != null && activeAbility.IsReady;
        }
    }

    protected override void Start()
    {
        base.Start();
                
        AssignSpecialAbility();
    }

    /// <summary>
    /// Runs after base.Start in Start. Leaves activeAbility null when the unit is missing, the type
    /// is empty, or no rule name matches.
    /// </summary>
    private void AssignSpecialAbility()
    {
        if (Unit != null)
        {
            if (!string.IsNullOrEmpty(Unit.ActiveAbilityType))
            {
                activeAbility = abilities.Find(entry => entry.Rule.Name == Unit.ActiveAbilityType);

                if (activeAbility != null)
                {
                    return;
                }
            }
        }
    }

    public void OnAbility(Grid grid)
    {
        if (AbilityDisabled)
        {
            return;
        }

        AbilityArgs args = new AbilityArgs { Grid = grid, Position = Layout.Instance.MouseToWorld() };
        // Does nothing when no active ability was assigned, or when it isn't ready or valid for
        // these args.
        if (activeAbility != null && activeAbility.IsReady && activeAbility.IsValid(args))
        {
            Cast(activeAbility, args);
        }
    }

    public override void PausableUpdate()
    {
        base.PausableUpdate();
        
        if (activeAbility != null)
        {
            Unit.Settings.PausableAnimation.ActiveAbilityOnCooldown = !IsActiveAbilityReady;
        }
    }
}
