/// <summary>
/// Requests that link or unlink a social network account, and one that sets the account name.
/// </summary>
internal class LinkSocialNetworkRequest : ServerRequest
{
	public string SocialNetwork;
	public string SocialNetworkId;
	public string SocialNetworkName;
}
internal class UnlinkSocialNetworkRequest : ServerRequest
{
	public string SocialNetwork;
	public string SocialNetworkId;
}
internal class SetAccountNameRequest : ServerRequest
{
	public string AccountName;
}
