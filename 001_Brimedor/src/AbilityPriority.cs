/// <summary>
/// How the AI picks an ability: Standard ones are cast when ready and valid, Slave ones only by
/// other abilities or AI scripts, Auto ones act at once without a cast sequence.
/// </summary>
public enum AbilityPriority
{
    Standard,
    Slave,
    Auto
}
