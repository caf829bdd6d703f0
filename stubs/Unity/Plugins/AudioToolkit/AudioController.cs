// Stand-in for AudioController (audio toolkit): plays nothing, but keeps the audio items (made on first
// use), the category volumes, the music playlist and the current music with its pause state. Sounds
// have no length here, so only the music stays "playing" until stopped or replaced.
using System.Collections.Generic;
using UnityEngine;

public static class AudioController
{
    static readonly Dictionary<string, AudioItem> items = new Dictionary<string, AudioItem>();
    static readonly Dictionary<string, AudioCategory> categories = new Dictionary<string, AudioCategory>();
    static string[] musicPlaylist = new string[0];
    static AudioObject currentMusic;
    static bool musicPaused;

    public static AudioObject Play(string audioID)
    {
        return new AudioObject(GetAudioItem(audioID));
    }

    // Stops the current music when it plays this item; other sounds have already ended.
    public static bool Stop(string audioID)
    {
        if (currentMusic == null || currentMusic.audioItem.Name != audioID)
            return false;
        currentMusic = null;
        return true;
    }

    public static AudioItem GetAudioItem(string audioID)
    {
        AudioItem item;
        if (!items.TryGetValue(audioID, out item))
            items[audioID] = item = new AudioItem(audioID);
        return item;
    }

    public static void SetCategoryVolume(string name, float volume)
    {
        AudioCategory category;
        if (!categories.TryGetValue(name, out category))
            categories[name] = category = new AudioCategory(name);
        category.Volume = volume;
    }

    // There is no music switch here, so music is always enabled.
    public static bool IsMusicEnabled()
    {
        return true;
    }

    public static bool IsMusicPaused()
    {
        return musicPaused;
    }

    public static AudioObject GetCurrentMusic()
    {
        return currentMusic;
    }

    public static AudioObject PlayMusic(string audioID)
    {
        currentMusic = new AudioObject(GetAudioItem(audioID));
        Debug.Log("AudioController: music " + audioID);
        return currentMusic;
    }

    public static void SetMusicPlaylist(string[] playlist)
    {
        musicPlaylist = playlist == null ? new string[0] : (string[])playlist.Clone();
    }

    // Starts the playlist's first track; tracks never end here, so it stays on that one.
    public static AudioObject PlayMusicPlaylist()
    {
        return musicPlaylist.Length == 0 ? null : PlayMusic(musicPlaylist[0]);
    }

    public static void PauseMusic(float fadeOut)
    {
        musicPaused = true;
        if (currentMusic != null)
            currentMusic.Pause();
    }

    public static void UnpauseMusic(float fadeIn)
    {
        musicPaused = false;
        if (currentMusic != null)
            currentMusic.Unpause();
    }

    public static void StopMusic(float fadeOut)
    {
        currentMusic = null;
    }
}
