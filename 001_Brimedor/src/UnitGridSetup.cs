using TrollsModel.Rules;

/// <summary>
/// A unit placed on the grid before a level starts: its rule and level, its cell, its offset along
/// the row and its starting health.
/// </summary>
public class UnitGridSetup
{
    public UnitGridSetup(UnitRule unitRule, int level, int x, int y, float xOffset, float healthPercent)
    {
        UnitRule = unitRule;
        Level = level;
        Grid = new Grid(x, y);
        XOffset = xOffset;
        HealthPercent = healthPercent;
    }

    public UnitRule UnitRule { get; private set; }
    public int Level { get; private set; }
    public Grid Grid { get; private set; }
    public float XOffset { get; private set; }
    public float HealthPercent { get; private set; }
}
