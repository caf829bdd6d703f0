/*
 * Emits a pooled fireball child every Frequency seconds, each flying from Offset to the first
 * effect's front range. While the ability has targets, every live ball's end point is reset.
 * OnStopEffect stops new balls, and the object is destroyed once every tracked ball has reported
 * its death.
 */
using System.Collections.Generic;
using UnityEngine;

public class FirebreathAnimation : PausableBehaviour
{
    public float Offset;
    public float Frequency;
    public GameObject Fireball;
    private float last;
    private Ability ability;
    private bool terminated;
    private List<FirebreathBallAnimation> balls = new List<FirebreathBallAnimation>();

    protected override void PausableUpdate()
    {
        if (terminated)
        {
            if (balls.Count == 0)
            {
                PoolService.Destroy(GameObject);
            }
        }
        else
        {
            // SetAbility must have been called before spawning, because each ball's end range is
            // read from the ability.
            if (Time.time > last + Frequency)
            {
                last = Time.time;
                GameObject clone = PoolService.Instantiate(Fireball) as GameObject;
                clone.transform.parent = this.Transform;
                clone.transform.localPosition = Vector3.zero;
                FirebreathBallAnimation ball = clone.GetComponent<FirebreathBallAnimation>();
                // Subscribing to Dead keeps the list in step, since each ball reports itself when
                // destroyed.
                ball.Dead += BallDead;
                ball.StartX = Offset;
                ball.EndX = ability.Rule.Effects[0].Targeting.FrontRange;
                balls.Add(ball);
            }
            if (ability != null && ability.LastTargets != null && ability.LastTargets.HasTarget)
            {
                float x = 0.5f + ability.Rule.Targeting.FrontRange;
                foreach (FirebreathBallAnimation ball in balls)
                {
                    ball.EndX = x;
                }
            }
        }
    }

    private void OnStopEffect()
    {
        terminated = true;
    }

    private void BallDead(FirebreathBallAnimation ball)
    {
        balls.Remove(ball);
    }

    public void SetAbility(Ability ability)
    {
        this.ability = ability;
    }
}
