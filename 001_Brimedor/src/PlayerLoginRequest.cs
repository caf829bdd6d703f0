/// <summary>
/// Login request carrying platform account ids and the client version string.
/// </summary>
public class PlayerLoginRequest : ServerRequest
{
	public string FacebookId;
	public string GameCenterId;
	public string PlayGamesId;
	public string ClientVersion;
}
