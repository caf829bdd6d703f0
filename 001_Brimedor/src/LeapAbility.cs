/*
 * Moves the unit along a parabolic leap to a target cell or point inside a pausable coroutine. A
 * troll needs an unreserved target grid to pass IsValid, and it reserves that grid when the action
 * starts. During flight the unit is Immovable, and its position, shadow and Z are updated each
 * frame. On landing it snaps to the destination and resets its facing.
 */
using System.Collections;
using TrollsModel;
using TrollsModel.Rules;
using UnityEngine;

public class LeapAbility : Ability
{
    /// <summary>
    /// Facing changes only when the horizontal distance exceeds this value, so near-vertical leaps
    /// keep the current facing.
    /// </summary>
    private const float ChangeFacingThreshold = 0.1f;
    private const float MinLeapDuration = 0.5f;
    
    public override AbilityPriority Priority => AbilityPriority.Slave;

    public override bool IsValid(AbilityArgs args)
    {
        if (!base.IsValid(args))
        {
            return false;
        }

        if (Unit is Troll)
        {
            if (PausableSingleton<Stage>.Instance.Registry.IsReserved(args.Grid))
            {
                return false;
            }
        }

        return true;
    }

    protected override void DoAction()
    {
        var troll = Unit as Troll;
        if (troll != null)
        {
            PausableSingleton<Stage>.Instance.Registry.Reserve(Args.Grid, troll);
        }
        StartPausableCoroutine(Action());
    }

    private IEnumerator Action()
    {
        if (Visual != null)
        {
            Visual.DoAction(this);
        }
        else
        {
            Log.ErrorNullRef("Ability", "Visual", this);
        }

        // Enforces a minimum flight time: a Duration of 0.3 becomes 0.5. The Immovable buff covers
        // the whole flight.
        float leapDuration = Mathf.Max(Duration, MinLeapDuration);
        Unit.Buffs.ApplyBuff(BuffEffectType.Immovable, leapDuration);

        Vector2 fromPoint = Unit.Position;
        Vector2 toPoint = Args.UsePosition ? Args.Position : PausableSingleton<Stage>.Instance.Field.ToWorld(Args.Grid);

        Grid toGrid = Args.UsePosition ? PausableSingleton<Stage>.Instance.Field.ToGrid(toPoint) : Args.Grid;
        float maxHeight = Unit.Rule.LeapHeight;

        if (Mathf.Abs(fromPoint.x - toPoint.x) > ChangeFacingThreshold)
        {
            Unit.Facing = fromPoint.x < toPoint.x ? Facing.Right : Facing.Left;
        }

        float sourceZ = Unit.Transform.position.z;
        float targetZ = ZSorter.GetZ(toGrid.y, 3.0f, toGrid.x);

        float time = 0.0f;
        float initSpeed = Speed;
        while (time < leapDuration)
        {
            float t = time / leapDuration;

            // The arc is zero at t=0 and t=1 and peaks at maxHeight when t=0.5. For example,
            // maxHeight 2 at t=0.25 gives 1.5.
            float height = 4 * maxHeight * (t - t * t);

            // The shadow follows the ground point while the unit itself is drawn raised above it.
            Vector2 groundPosition = Vector2.Lerp(fromPoint, toPoint, t);
            Unit.Position = groundPosition + new Vector2(0.0f, height);

            if (Unit.Settings != null)
            {
                Unit.Settings.UpdateShadowPosition(groundPosition);
            }

            TransformHelper.SetZ(Unit.Transform, Mathf.Lerp(sourceZ, targetZ, t));
            // Progress is scaled by the current Speed relative to the Speed at the start, so
            // slowing the unit mid-leap stretches the flight.
            time += deltaTime * Speed / initSpeed;
            yield return null;
        }

        // The loop ends before t reaches 1, so the unit is placed exactly at the destination here.
        Unit.Position = toPoint;
        Unit.Position = toPoint;
        Unit.Facing = Unit.DefaultFacing;
        OnFinishedAction();
    }
}
