/// <summary>
/// An upgrade that must reach Level before another upgrade can go on.
/// </summary>
public class RequiredUpgrade
{
	public Upgrade Upgrade { get; set; }
	public int Level { get; set; }
}
