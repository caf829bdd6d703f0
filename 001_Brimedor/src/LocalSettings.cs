/*
 * Loads the device settings as JSON from the player preferences when the singleton initializes.
 * When nothing is stored, every volume falls back to 1 and every flag to true. Each property
 * setter then rewrites the whole stored record. Listeners added before loading wait in a delegate
 * that Initialize fires once.
 */
using System;
using Brimedor.Storage;
using TrollsModel;

/// <summary>
/// The player's settings on this device (volumes, vibration, battle numbers and health bars), kept
/// in the player preferences and saved on every change.
/// </summary>
public class LocalSettings : Singleton<LocalSettings>
{
    private const string StorageName = "LocalSettings";
    private const string StorageGroup = "Settings";

    private LocalSettingsData data;
    private Action settingsLoaded;

    /// <summary>
    /// Every property reads and writes data, so it needs Initialize to have run first; until then
    /// data is null.
    /// </summary>
    public float MusicVolume { get { return data.MusicVolume; } set { data.MusicVolume = value; Save(); } }

    public float SfxVolume { get { return data.SfxVolume; } set { data.SfxVolume = value; Save(); } }

    public float UIVolume { get { return data.UIVolume; } set { data.UIVolume = value; Save(); } }

    public bool Vibration { get { return data.Vibration; } set { data.Vibration = value; Save(); } }

    public bool Healthbars { get { return data.Healthbars; } set { data.Healthbars = value; Save(); } }

    public bool DamageNumbers { get { return data.DamageNumbers; } set { data.DamageNumbers = value; Save(); } }

    public bool MojoNumbers { get { return data.MojoNumbers; } set { data.MojoNumbers = value; Save(); } }

    /// <summary>
    /// Calls the listener once the settings are loaded: at once when they already are.
    /// </summary>
    public void ListenForSettingsLoaded(Action listener)
    {
        // A non-null data means Initialize has already run.
        if (data != null)
        {
            listener();
        }
        else
        {
            settingsLoaded += listener;
        }
    }

    protected override void Initialize()
    {
        data = Serializer.Deserialise<LocalSettingsData>(StorageName, StorageGroup, StorageLocation.PlayerPref)
            ?? new LocalSettingsData { MusicVolume = 1f, SfxVolume = 1f, UIVolume = 1f, Vibration = true, Healthbars = true, DamageNumbers = true, MojoNumbers = true };
        if (settingsLoaded != null)
        {
            settingsLoaded();
            // Cleared after firing so each queued listener runs once; later callers are invoked
            // directly by ListenForSettingsLoaded.
            settingsLoaded = null;
        }
    }

    private static IDataSerializer Serializer
    {
        get { return DataSerializationManager.Instance.GetSerializer(StorageFormat.Json); }
    }

    private void Save()
    {
        Serializer.Seralize(data, StorageName, StorageGroup, StorageLocation.PlayerPref);
    }
}
