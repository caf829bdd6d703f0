/// <summary>
/// An entry of a weighted random pick.
/// </summary>
public interface IWeightedEntry
{
    float Weight { get; }

    bool IsValid { get; }
}
