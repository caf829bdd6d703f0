using TrollsModel.Rules;

/// <summary>
/// How and where a unit died; handed to its AI, abilities and death visuals.
/// </summary>
public class DeathArgs
{
    public Death Death;
    public Grid Grid;
    public Unit Unit;
    public bool Suicide;
}
