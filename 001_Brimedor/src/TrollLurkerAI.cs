/*
 * Moves a lurking troll through three stages: dig up, drag, then fade out and leave the stage. On
 * each call, Advance checks whether the current stage's ability has been used, swaps the ability
 * set and visuals, and moves on before the base AI runs. Pre-spawned units start at Appearance and
 * skip the dig.
 */
using UnityEngine;

public class TrollLurkerAI : TrollAI
{
    private const float fadeDelay = 0f;
    public GameObject Particles1;
    public GameObject Particles2;
    public GameObject Ground;
    public GameObject Hands;
    public GameObject Butt;
    public string DigTag;
    public string DragTag;

    private ParticleSystem particles1;
    private ParticleSystem particles2;
    private AIState state;
    private Ability dig;
    private Ability drag;

    protected override void Start()
    {
        dig = GetAbility(DigTag);
        drag = GetAbility(DragTag);
        drag.Unit = Unit;

        RemoveNonSlaveAbilities();

        var a = Hands.GetComponentInChildren<DeathAnimation>();
        var b = Butt.GetComponentInChildren<DeathAnimation>();
        // The hands' death animation waits as long as the butt's death clip plays at the butt's
        // speed; a 1.2 s clip at speed 2 gives 0.6 s. Once the butt is destroyed, this delay drops
        // to zero.
        a.Delay = b.UnitSettings.PausableAnimation.DeathClip.length / b.Speed;

        if (Unit.IsPreSpawned)
            State = AIState.Appearance;

        particles1 = Particles1.GetComponent<ParticleSystem>();
        particles2 = Particles2.GetComponent<ParticleSystem>();
        base.Start();
    }

    protected override void Advance()
    {
        switch (state)
        {
            case AIState.Init:
                AddAbility(dig);
                particles1.Play();
                particles2.Play();
                State = AIState.Appearance;
                break;
            case AIState.Appearance:
                if (dig.Used || Unit.IsPreSpawned)
                {
                    RemoveAbility(dig);
                    AddAbility(drag);
                    Hands.GetComponentInChildren<DeathAnimation>().Delay = fadeDelay;
                    PoolService.Destroy(Butt);
                    particles1.Stop();
                    particles2.Stop();
                    State = AIState.Phase;
                }

                break;
            case AIState.Phase:
                if (drag.Used)
                {
                    // When drag has been used, the unit and its ground fade and the unit is
                    // removed from the stage.
                    abilities.Remove(drag);
                    GameObject.AddComponent<FadeInOut>().Delay = fadeDelay;
                    Ground.AddComponent<FadeInOut>().Delay = fadeDelay;
                    Stage.Instance.RemoveUnit(Unit, true);
                    State = AIState.Used;
                }

                break;
        }

        base.Advance();
    }

    private AIState State
    {
        get { return state; }
        set { state = value; }
    }

    private enum AIState
    {
        Init,
        Appearance,
        Phase,
        Used
    }
}
