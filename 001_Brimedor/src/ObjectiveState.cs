/// <summary>
/// Where an objective stands in the current level.
/// </summary>
public enum ObjectiveState
{
    None,
    Success,
    Failure
}
