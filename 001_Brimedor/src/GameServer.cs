/// <summary>
/// The game server as a log category: its client side is LoginServer and RestTools.
/// </summary>
public static class GameServer
{
}
