/*
 * Switches a unit's looping cry between two sets of animation, effect and sound, based on the
 * parent Troll's health. Update acts only when the health band changes, which current tracks, and
 * stops the other set at the same moment. Both sets are stopped when either component is missing
 * and when the object is destroyed.
 */
using UnityEngine;

public class SwitchCry : MonoBehaviour
{
    public AnimationClip Cry1;
    [SerializeField, Audio]
    string cry1Sound;
    public AnimationClip Cry2;
    [SerializeField, Audio]
    string cry2Sound;
    public Effect Cry1Effect;
    public Effect Cry2Effect;

    PausableAnimation pausableAnimation;
    Troll troll;
    AnimationClip current;

    public void Start()
    {
        // Needs a parent transform, because the Troll is read from the parent and not from this
        // object.
        this.troll = this.transform.parent.GetComponent<Troll>();
        pausableAnimation = GetComponent<PausableAnimation>();
    }

    public void Update()
    {
        if(this.troll == null || pausableAnimation == null)
        {
            StopCry(Cry1Effect, cry1Sound);
            StopCry(Cry2Effect, cry2Sound);
            return;
        }

        // Exactly half health already counts as the second band: 0.5 selects Cry2 and 0.51 selects
        // Cry1.
        if(this.troll.HealthPercent > 0.5f)
        {
            if(current != Cry1)
            {
                current = Cry1;
                pausableAnimation.Play(Cry1);
                Cry1Effect.Play();
                Brimedor.Sound.Instance.Play(cry1Sound);

                Cry2Effect.Stop();
                Brimedor.Sound.Instance.Stop(cry2Sound);
            }
        }
        else if(current != Cry2)
        {
            current = Cry2;
            pausableAnimation.Play(Cry2);
            Cry2Effect.Play();
            Brimedor.Sound.Instance.Play(cry2Sound);

            Cry1Effect.Stop();
            Brimedor.Sound.Instance.Stop(cry1Sound);
        }
    }

    private void StopCry(Effect cry, string sound)
    {
        cry.Stop();
        // Skips the sound call when no sound instance exists, since this method also runs from
        // OnDestroy.
        if (Brimedor.Sound.HasInstance())
        {
            Brimedor.Sound.Instance.Stop(sound);
        }
    }

    private void OnDestroy()
    {
        StopCry(Cry1Effect, cry1Sound);
        StopCry(Cry2Effect, cry2Sound);
    }
}
