/// <summary>
/// Custom logic run on each tick of a duration effect instead of reapplying its rule.
/// </summary>
public interface IEffectLogic
{
    void Step();
}
