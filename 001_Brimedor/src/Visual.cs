using UnityEngine;

/// <summary>
/// The look of an ability on a unit's prefab, told of each step of the ability named by
/// AbilityTag. TimeScale is the speed its clips play at.
/// </summary>
public class Visual : PausableBehaviour
{
    public string AbilityTag;
    public float TimeScale = 1f;

    public virtual void DoCast(Ability ability)
    {
    }

    public virtual void DoAction(Ability ability)
    {
    }

    public virtual void DoFinish(Ability ability)
    {
    }

    public virtual void DoCooldown(Ability ability)
    {
    }

    public virtual void DoInterrupt(Ability ability)
    {
    }
}
