/// <summary>
/// Holds a notification's flags, name and gold reward, plus a one-way Closed flag.
/// </summary>
public class Notification
{
    public NotificationFlag Flags;
    public string FacebookName;

    public bool Closed { get; private set; }

    public int GoldReward { get; set; }

    public override string ToString()
    {
        return "{Type=" + Flags + "}";
    }

    public void Close()
    {
        Closed = true;
    }

    public bool IsFlag(NotificationFlag flag)
    {
        return (Flags & flag) == flag;
    }

    public bool IsAnyFlag(NotificationFlag flag)
    {
        // Any shared bit matches, and zero matches everything; IsFlag needs every bit.
        return (Flags & flag) != 0 || flag == 0;
    }
}
