/// <summary>
/// How a level ended, as the level-ended events report it.
/// </summary>
public enum LevelEndType
{
    Victory,
    Defeat,
    Surrender
}
