// Stand-in for AudioObject (audio toolkit behind AudioController): one playing instance of an AudioItem;
// nothing is heard.
public class AudioObject
{
    bool paused;

    public AudioItem audioItem { get; private set; }
    public float volume = 1f;

    public AudioObject(AudioItem item)
    {
        audioItem = item;
    }

    // Without fades the flag only says whether it is paused.
    public bool IsPaused(bool returnTrueIfStillFadingOut = true)
    {
        return paused;
    }

    public void Pause()
    {
        paused = true;
    }

    public void Unpause()
    {
        paused = false;
    }
}
