/// <summary>
/// One league member's account name and score within a league group.
/// </summary>
public class DbLeaguePlayer
{
	public string AccountName { get; set; }
	public int Score { get; set; }
}
