using TrollsModel.Rules;

/// <summary>
/// One buff on a unit: its rule, the time it has left and the shield it still holds.
/// </summary>
public class Buff
{
    public Buff(Unit unit)
    {
        Unit = unit;
    }

    public Unit Unit { get; private set; }
    public BuffRule Rule { get; set; }
    public float TimeLeft { get; set; }
    public int Shield { get; set; }

    public string Name
    {
        get { return Rule.Name; }
    }

    public bool Expired
    {
        get { return TimeLeft <= 0; }
    }

    public void Update(float deltaTime)
    {
        TimeLeft -= deltaTime;
    }
}
