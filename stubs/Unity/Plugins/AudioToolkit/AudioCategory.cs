// Stand-in for AudioCategory (audio toolkit behind AudioController): a named group of sounds with its volume.
public class AudioCategory
{
    public string Name { get; private set; }
    public float Volume = 1f;

    public AudioCategory(string name)
    {
        Name = name;
    }
}
