/*
 * Request bodies for server calls. Most derive from ServerRequest, whose PlayerId reads
 * LoginSettings.PlayerId at access time, so it is only filled once LoginServer.SelectAccount has
 * stored the account id.
 */
using TrollsModel.Rules;

public class ServerRequest
{
	/// <summary>
	/// Holds no state of its own, so one shared instance works for any request that needs only the
	/// player id.
	/// </summary>
	public static readonly ServerRequest Default = new ServerRequest();

	public string PlayerId
	{
		get { return LoginSettings.PlayerId; }
	}
}

/// <summary>
/// Does not derive from ServerRequest, so it sends no player id.
/// </summary>
public class ServerEmptyRequest
{
}

public class LeagueServerRequest : ServerRequest
{
	public string LeagueGroupId { get; set; }
}

public class AchievementRequest : ServerRequest
{
	public int AchievementId;
}


public class GooglePurchaseRequest : ServerRequest
{
	public string Receipt { get; set; }
	public string Signature { get; set; }
}

public class IOSPurchaseRequest : ServerRequest
{
	public string Receipt { get; set; }
}


public class CurrencyRequest : ServerRequest
{
	public int Id;
	public int Amount;
}

public class UpgradeRequest : ServerRequest
{
	public UpgradeId UpgradeId;
}

public class PurchaseOfferRequest : ServerRequest
{
	public string Id;
}

/// <summary>
/// Adds a duration in seconds to the upgrade id it inherits.
/// </summary>
public class StartUpgradeRequest : UpgradeRequest
{
	public int Seconds;
}

public class SetUpgradeRequest : UpgradeRequest
{
	public int Level;
}


public class UploadSaveGameRequest : ServerRequest
{
	public string SaveGame;
}


public class SelectStageRequest : ServerRequest
{
	public string Name;
	public string Reward;
	public int PowerLevel;
	public bool Tutorial;
}
