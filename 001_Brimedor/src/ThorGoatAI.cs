/*
 * Steps a summoned goat through a state machine in Advance: appearance, one raid, then a main
 * phase with knockback and patrol. At 33 percent health it enrages, and afterwards the rage raid
 * replaces the normal one. Abilities are looked up by tag in Start and added back per state after
 * RemoveNonSlaveAbilities clears the active set.
 */
using UnityEngine;

public class ThorGoatAI : AI
{
    private enum AIState
    {
        Init,
        Appearance,        
        IntroRaid,
        MainPhase,
        HardEnrage,
        Rage       
    }

    private AIState state;

    private const string AppearanceTag = "Appearance";

    private const string KnockbackVikingTag = "Knockback";

    private const string RaidTag = "Raid";

    private const string RaidRageTag = "RaidRage";

    private const string PatrolTag = "Patrol";

    private const string EnrageTag = "Enrage";

    private const float HealthPercentEnrage = 0.33f;

    private AIState State
    {
        get { return state; }
        set { state = value; }
    }

    /// <summary>
    /// Hides the base Unit property with a Viking cast, so HealthPercent in Advance is read through
    /// the Viking type.
    /// </summary>
    public Viking Unit { get { return (Viking)base.Unit; } }
 
    private Ability appearance;
    private Ability knockback;
    private Ability raid;    
    private Ability raidRage;
    private Ability patrol;
    private Ability enrage;

    protected override void Start()
    {
        appearance = GetAbility(AppearanceTag);
        knockback = GetAbility(KnockbackVikingTag);
        raid = GetAbility(RaidTag);        
        raidRage = GetAbility(RaidRageTag);
        patrol = GetAbility(PatrolTag);
        enrage = GetAbility(EnrageTag);

        RemoveNonSlaveAbilities();

        base.Start();
    }

    protected override void Advance()
    {     
        switch (state)
        {
            case AIState.Init:

                AddAbility(appearance);
                State = AIState.Appearance;
                break;

            case AIState.Appearance:

                if (appearance.Used)
                {
                    RemoveAbility(appearance);                    
                    AddAbility(raid);
                    State = AIState.IntroRaid;
                }

                break;

            case AIState.IntroRaid:
                // raid stays active into the main phase alongside knockback and patrol.
                if (raid.Used)
                {
                    AddAbility(knockback);
                    AddAbility(patrol);
                    State = AIState.MainPhase;
                }

                break;

            case AIState.MainPhase:

                // For example, at 0.30 health all three main-phase abilities are removed and only
                // enrage is added. Nothing else is available until enrage has been used.
                if (Unit.HealthPercent <= HealthPercentEnrage)
                {
                    RemoveAbility(knockback);
                    RemoveAbility(patrol);
                    RemoveAbility(raid);
                    
                    AddAbility(enrage);
                    State = AIState.HardEnrage;
                }

                break;

            case AIState.HardEnrage:

                if (enrage.Used)
                {
                    AddAbility(knockback);
                    AddAbility(patrol);
                    AddAbility(raidRage);
                    State = AIState.Rage;
                }

                break;

            // Terminal state: no transition leads out of Rage.
            case AIState.Rage:

                // Do nothing

                break;
        }

        base.Advance();
    }
}
