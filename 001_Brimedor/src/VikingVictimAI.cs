/// <summary>
/// Viking that plays its Appearance ability, then its configured action once, then idles. Start
/// strips the other abilities before the base start. Advance adds each ability in turn, waits for
/// its Used flag, removes it and moves to the next state before the base AI runs.
/// </summary>
public class VikingVictimAI : VikingAI
{
    private const string AppearanceTag = "Appearance";
    public string ActionTag;
    private Ability appearance;
    private Ability action;
    private AIState state;

    protected override void Start()
    {
        appearance = GetAbility(AppearanceTag);
        action = GetAbility(ActionTag);
        RemoveNonSlaveAbilities();
        base.Start();
    }

    protected override void Advance()
    {
        switch (state)
        {
            case AIState.Init:
                AddAbility(appearance);
                state = AIState.Appearance;
                break;
            case AIState.Appearance:
                if (appearance.Used)
                {
                    RemoveAbility(appearance);
                    AddAbility(action);
                    state = AIState.Action;
                }

                break;
            case AIState.Action:
                if (action.Used)
                {
                    RemoveAbility(action);
                    state = AIState.Idle;
                }

                break;
            case AIState.Idle:
                break;
        }

        base.Advance();
    }

    private enum AIState
    {
        Init,
        Appearance,
        Action,
        Idle
    }
}
