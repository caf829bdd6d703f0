/// <summary>
/// Describes a meteor dropped by a meteor storm.
/// </summary>
public class MeteorDesc : EntityDesc
{
    public override string PrefabDir
    {
        get { return "Projectiles"; }
    }
}
