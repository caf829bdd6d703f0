/// <summary>
/// Describes a projectile; found by name through ProjectileRegistry.
/// </summary>
public class ProjectileDesc : EntityDesc
{
    public override string PrefabDir
    {
        get { return "Projectiles"; }
    }
}
