using TrollsModel.Rules;

/// <summary>
/// An attacking unit; it walks in from the right towards the trolls.
/// </summary>
public class Viking : Unit
{
    public override UnitSide Side
    {
        get { return UnitSide.Vikings; }
    }
}
