/*
 * Drives background music through AudioController: village music on entering the village FSM
 * state, a level's playlist when a level starts, and a win or lose fanfare when it ends. The
 * effective volume is the saved MusicVolume setting times a static InternalVolume, and changing
 * either one pushes the product to the "Music" category. Tracks change only while music is enabled
 * and not paused.
 */
using Brimedor.StateMachine;

using UnityEngine;

using TrollsModel.Rules;

/// <summary>
/// This is an instance of a service class
/// </summary>
public class Music : ServiceSingleton<Music>
{
    [SerializeField]
    private FSMState villageState;
    [SerializeField]
    private FSMState campaignState;

    [SerializeField, Audio]
    private string village;
    [Audio, SerializeField]
    private string winFanfare;
    [SerializeField, Audio]
    private string loseFanfare;

    /// <summary>
    /// Static so it can be set before the service exists; the setter applies it only once an
    /// instance is present.
    /// </summary>
    private static float internalVolume = 1f;

    public static float InternalVolume
    {
        get
        {
            return internalVolume;
        }

        set
        {
            internalVolume = value;
            if (Singleton<Music>.HasInstance())
            {
                Singleton<Music>.Instance.UpdateMusic(Singleton<Music>.Instance.Volume);
            }
        }
    }

    public float Volume
    {
        get
        {
            var localVolume = Singleton<LocalSettings>.Instance.MusicVolume;
            // For example, a saved setting of 0.8 and an InternalVolume of 0.5 give 0.4.
            return localVolume * InternalVolume;
        }

        set
        {
            Singleton<LocalSettings>.Instance.MusicVolume = value;
            // Stores the raw setting but applies the scaled value, which matches what the getter
            // returns.
            UpdateMusic(value * InternalVolume);
        }
    }

    public bool IsPlaying
    {
        get
        {
            return AudioController.IsMusicEnabled() && AudioController.GetCurrentMusic() != null;
        }
    }

    protected override void InitializeService()
    {
        Singleton<LocalSettings>.Instance.ListenForSettingsLoaded(OnSettingsLoaded);

        Stage.LevelEndedEvent += LevelEnded;
        Stage.LevelStartedEvent += PlayLevelMusic;

        // Only the village FSM is watched, and OnStateChanged plays village music when it enters
        // villageState.
        FSMService.AddStateChangedListener(OnStateChanged, villageState.FSM);
    }

    private void OnStateChanged(FSMDesc fsm, StateDesc toState)
    {
        if (villageState.Is(fsm, toState))
        {
            PlayVillageMusic();
        }
    }

    private void DialogueFinished(DialogueDesc cutsceneDesc)
    {
        AudioController.StopMusic(1f);
    }

    private void PlayLevelMusic(LevelRule levelRule)
    {
        GeneratedLevel generatedLevel = Stage.Instance.GeneratedLevel;
        PlayMusicPlaylist(generatedLevel.MusicPlaylist);
    }

    protected override void OnDestroy()
    {
        Stage.LevelEndedEvent -= LevelEnded;
        Stage.LevelStartedEvent -= PlayLevelMusic;

        base.OnDestroy();
    }

    private void LevelEnded(LevelRule desc, LevelEndType end)
    {
        // Any other end type leaves the current music playing.
        switch (end)
        {
            case LevelEndType.Defeat:
                PlayMusic(Volume, loseFanfare);
                break;
            case LevelEndType.Victory:
                PlayMusic(Volume, winFanfare);
                break;
        }
    }

    private void OnSettingsLoaded()
    {
        UpdateMusic(Volume);
    }

    public void PlayCutsceneMusic(string music)
    {
        PlayMusic(Volume, music);
    }

    public void PlayVillageMusic()
    {
        PlayMusic(Volume, village);
    }

    public static void PlayMusic(float musicVolume, string music)
    {
        if (string.IsNullOrEmpty(music))
        {
            Log.Error("Audio.Music", ErrorCode.Audio, "No music to play", Singleton<Music>.Instance.GameObject);
            return;
        }

        // Captured before switching so that a paused state can be carried over to the new track.
        AudioObject currentMusic = AudioController.GetCurrentMusic();

        // When music is disabled or paused this does not change the track, so the lookup below
        // returns the track that was already current, if any.
        PlayMusic(music);
        AudioObject newMusic = AudioController.GetCurrentMusic();

        if (newMusic != null)
        {
            newMusic.volume = musicVolume;
            // If the previous track was paused, the new one is paused as well, so the pause
            // carries over.
            if (currentMusic != null && currentMusic.IsPaused(true))
            {
                newMusic.Pause();
            }
        }
    }

    private static void PlayMusicPlaylist(string[] playlist)
    {
        // The playlist is stored even when it cannot start right away.
        AudioController.SetMusicPlaylist(playlist);
        if (AudioController.IsMusicEnabled() && !AudioController.IsMusicPaused())
        {
            AudioController.PlayMusicPlaylist();
        }
    }

    /// <summary>
    /// Changes track and starts playing the new track
    /// </summary>
    private static void PlayMusic(string music)
    {
        if (AudioController.IsMusicEnabled() && !AudioController.IsMusicPaused())
        {
            AudioController.PlayMusic(music);
        }
    }

    private void UpdateMusic(float volume)
    {
        AudioController.SetCategoryVolume("Music", volume);
    }

    public void PauseMusic()
    {
        AudioController.PauseMusic(1f);
    }

    public void ResumeMusic()
    {
        AudioController.UnpauseMusic(1f);
    }

    public void StopMusic()
    {
        AudioController.StopMusic(1f);
    }
}
