/// <summary>
/// Food a boss drops once its health falls to HealthPercent.
/// </summary>
public class BossFoodDrop
{
    public float HealthPercent;
    public int Amount;
}
