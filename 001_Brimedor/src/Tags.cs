/// <summary>
/// Log categories shared by several classes.
/// </summary>
public static class Tags
{
    public const string Game = "Game";
}
