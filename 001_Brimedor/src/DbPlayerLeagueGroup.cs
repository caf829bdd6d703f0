/// <summary>
/// Links a player record to its league group, with the player's index and tier.
/// </summary>
public class DbPlayerLeagueGroup
{
	public string Id { get; set; }
	public int Index { get; set; }
	public int Tier { get; set; }
}
