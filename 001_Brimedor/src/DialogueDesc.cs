/// <summary>
/// Describes a dialogue shown between units during a battle.
/// </summary>
public class DialogueDesc : Desc
{
}
