// Stand-in for AudioItem (audio toolkit behind AudioController): a named sound with its volume.
public class AudioItem
{
    public string Name { get; private set; }
    public float Volume = 1f;

    public AudioItem(string name)
    {
        Name = name;
    }
}
