/// <summary>
/// Request for offers at a location, with a minimum gem amount.
/// </summary>
public class OfferRequest : ServerRequest
{
	public string Location { get; set; }
	public int MinimumGems { get; set; }
}
