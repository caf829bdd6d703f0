/// <summary>
/// Marks the root object of a scene's content, which the battle layout is placed under.
/// </summary>
public class SceneRoot : BehaviourExt
{
}
