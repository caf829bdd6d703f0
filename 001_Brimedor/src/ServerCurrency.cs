using TrollsModel.Rules;

/// <summary>
/// Server record of one currency: the balance and the totals gained, gathered from mines and
/// purchased.
/// </summary>
public class ServerCurrency
{
	public Currency _id;
	public int Amount;
	public int Gained;
	public int Gathered;
	public int Purchased;
}
