/*
 * Sends a raid goat forward at boosted speed and drops the boost once its headbutt becomes valid.
 * After the headbutt is used, it turns the goat around with moveBack and destroys it once it
 * passes the field's right edge.
 */
using UnityEngine;

public class ThorRaidGoatAI : AI
{
    private const string RaidTag = "Headbutt";

    private const string MoveAheadTag = "MoveAhead";

    private const string MoveBackTag = "MoveBack";

    private const float speedUp = 1f;

    private Ability attack;

    private Ability moveAhead;
    private Ability moveBack;

    private bool despawn = false;

    private bool speededDown = false;

    public Viking Unit { get { return (Viking)base.Unit; } }

    protected override void Start()
    {
        attack = GetAbility(RaidTag);        
        moveAhead = GetAbility(MoveAheadTag);
        moveBack = GetAbility(MoveBackTag);
        
        // For example, a SpeedFactor of 1 becomes 2 until Advance undoes it. moveBack is removed
        // so that only moveAhead moves the goat at first.
        Unit.SpeedFactor += speedUp;
        RemoveAbility(moveBack);

        base.Start();
    }

    protected override void Advance()
    {
        // speededDown limits the subtraction to one time, so the factor returns exactly to its
        // starting value.
        if (attack.IsValid() && !speededDown)
        {
            speededDown = true;
            Unit.SpeedFactor -= speedUp;
        }

        if (attack.Used)
        {            
            RemoveAbility(attack);
            RemoveAbility(moveAhead);
            AddAbility(moveBack);
            despawn = true;
        }

        if (despawn)
        {
            // Checked on every Advance after the headbutt, until the goat's x passes
            // Field.MaxPosition.x.
            if (Transform.position.x > Stage.Instance.Field.MaxPosition.x)
            {
                Stage.Instance.DestroyUnit(Unit, true);
            }
        }

        base.Advance();
    }
}
