/// <summary>
/// An offer completed on an ad network's offerwall, with the gold it awarded (null when unknown).
/// </summary>
public class OfferwallTransaction
{
	public string GoldAwarded;
}
