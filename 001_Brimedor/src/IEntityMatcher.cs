using TrollsModel.Rules;

/// <summary>
/// Filters entities of any kind.
/// </summary>
public interface IEntityMatcher
{
    TargetingSelectionType Selection { get; }
    bool Match(Entity entity);
}
