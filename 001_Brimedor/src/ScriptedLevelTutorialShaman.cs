/// <summary>
/// Empty ScriptedLevel subclass carrying only the inherited serialized name and flag.
/// </summary>
public class ScriptedLevelTutorialShaman : ScriptedLevel
{
}
