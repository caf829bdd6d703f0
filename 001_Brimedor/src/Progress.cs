/// <summary>
/// How far something has come: Percent from 0 to 1, Done once complete.
/// </summary>
public struct Progress
{
    public bool Done;
    public float Percent;

    public static Progress Empty { get { return new Progress { Done = false, Percent = 0f }; } }

    public static Progress Full { get { return new Progress { Done = true, Percent = 1f }; } }
}
