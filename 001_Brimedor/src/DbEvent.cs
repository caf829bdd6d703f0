/// <summary>
/// What caused a player update from the server.
/// </summary>
public enum DbEvent
{
	None,
}
