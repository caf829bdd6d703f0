/*
 * Drops the carried unit into the carrier's current lane. Without a DropUnitVisual the action
 * returns without finishing. Otherwise the dropped unit's own animation runs alongside while the
 * carrier's drop animation is awaited; then the unit is detached, switched to the Dropped AI and
 * loses its Carried buff.
 */
using System.Collections;

/// <summary>
/// A drop unit ability
/// </summary>
public class DropUnitAbility : DefaultAbility
{
    private int targetLane;

    protected override void DoAction()
    {
        var dropUnitVisual = Visual as DropUnitVisual;
        if (dropUnitVisual == null)
        {
            return;
        }

        StartPausableCoroutine(Action(dropUnitVisual));
    }

    private IEnumerator Action(DropUnitVisual dropUnitVisual)
    {
        targetLane = Unit.Grid.y;

        var attachedUnit = Unit.AttachedUnit;
        var droppedUnitVisual = attachedUnit.GetComponentInChildren<DroppedUnitVisual>();

        if (droppedUnitVisual != null)
        {
            StartCoroutine(droppedUnitVisual.Drop());
        }

        yield return StartCoroutine(dropUnitVisual.DropAttachedUnit());

        Unit.DetachUnit(targetLane);

        attachedUnit.AI.ActiveAIName = "Dropped";
        attachedUnit.Buffs.ExpireBuff("Carried");
        OnFinishedAction();
    }
}
