/// <summary>
/// Describes a unit an ability or boss puts into the battle.
/// </summary>
public class UnitDesc : EntityDesc
{
    public override string PrefabDir
    {
        get { return "Units"; }
    }
}
