/*
 * Base AI for vikings. After the common Advance, it returns to the pool any viking that has moved
 * past the column left of the grid. It also tracks whether the viking is within the warning
 * distance of that edge.
 */
using UnityEngine;

public class VikingAI : AI
{
    private const string OnWarningPulse = "OnWarningPulse";

    public bool PulseDisabled;
    private bool pulsing;

    protected new Viking Unit
    {
        get { return ((Viking) base.Unit); }
    }

    protected override void Advance()
    {
        base.Advance();
        var leftOfGridX = (Stage.Instance.Field.ToWorld(Stage.Instance.Field.ColumnLeftOfGrid).x);
        var outside = Transform.position.x < leftOfGridX;
        if (outside)
        {
            PoolService.Destroy(this);
            // In god mode, the unit is also destroyed on the stage.
            if (Singleton<DebugSettings>.Instance.GodMode)
                Stage.Instance.DestroyUnit(Unit, true);
        }

        UpdatePulse(leftOfGridX);
    }

    private void UpdatePulse(float leftOfGridX)
    {
        if (PulseDisabled)
            return;
        var show = Transform.position.x < leftOfGridX + Rules.Settings.Battle.VikingWarningDistance;
        if (!pulsing && show)
        {
            pulsing = true;
        }
        else if (pulsing && !show)
        {
            pulsing = false;
        }
    }
}
