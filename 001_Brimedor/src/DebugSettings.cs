/*
 * Each property reads through Data, which loads the stored JSON record from player preferences on
 * first use and otherwise starts a fresh record; every setter writes its field and immediately
 * serializes the whole record back.
 */
using System;
using Brimedor.Storage;
using TrollsModel;

/// <summary>
/// Developer settings, kept in the player preferences and saved on every change. The debug panels
/// reach the switches by property name. ServerAddress is the game server's base URL; unset, it is
/// the environment's BRIMEDOR_SERVER_URL, else the local server.
/// </summary>
public class DebugSettings : Singleton<DebugSettings>
{
    private const string StorageName = "DebugSettings";
    private const string StorageGroup = "Settings";
    private const string DefaultServerAddress = "http://127.0.0.1:5080/";

    /// <summary>
    /// Null until Data is first read; Save writes this field, so the setters go through Data before
    /// saving.
    /// </summary>
    private DebugSettingsData data;

    public bool SkipTutorials { get { return Data.SkipTutorials; } set { Data.SkipTutorials = value; Save(); } }

    public bool DebugButtons { get { return Data.DebugButtons; } set { Data.DebugButtons = value; Save(); } }

    public bool StatusBars { get { return Data.StatusBars; } set { Data.StatusBars = value; Save(); } }

    public bool ReservedTiles { get { return Data.ReservedTiles; } set { Data.ReservedTiles = value; Save(); } }

    public bool Collision { get { return Data.Collision; } set { Data.Collision = value; Save(); } }

    public bool VillageBuildingInfo { get { return Data.VillageBuildingInfo; } set { Data.VillageBuildingInfo = value; Save(); } }

    public bool AbilityBars { get { return Data.AbilityBars; } set { Data.AbilityBars = value; Save(); } }

    public bool Targeting { get { return Data.Targeting; } set { Data.Targeting = value; Save(); } }

    public bool GodMode { get { return Data.GodMode; } set { Data.GodMode = value; Save(); } }

    public bool InfiniteMojo { get { return Data.InfiniteMojo; } set { Data.InfiniteMojo = value; Save(); } }

    public bool FastRecharge { get { return Data.FastRecharge; } set { Data.FastRecharge = value; Save(); } }

    public int OverrideVikingLevel { get { return Data.OverrideVikingLevel; } set { Data.OverrideVikingLevel = value; Save(); } }

    public int OverrideTrollLevel { get { return Data.OverrideTrollLevel; } set { Data.OverrideTrollLevel = value; Save(); } }

    public string GameCenterId { get { return Data.GameCenterId; } set { Data.GameCenterId = value; Save(); } }

    public string PlayGamesId { get { return Data.PlayGamesId; } set { Data.PlayGamesId = value; Save(); } }

    public string ServerAddress
    {
        get
        {
            // A stored empty string counts as unset, and a stored value always wins over the
            // environment. The ?? only catches an absent variable; a variable set to an empty
            // string is returned as is. Example: with nothing stored and the variable absent, the
            // local default is returned.
            return !string.IsNullOrEmpty(Data.ServerAddress)
                ? Data.ServerAddress
                : Environment.GetEnvironmentVariable("BRIMEDOR_SERVER_URL") ?? DefaultServerAddress;
        }
        // Setting null or empty makes the getter fall back to the environment and the default
        // again.
        set { Data.ServerAddress = value; Save(); }
    }

    private DebugSettingsData Data
    {
        get
        {
            if (data == null)
            {
                // When deserialization returns null, a new record is used; it is stored only once
                // a setter saves.
                data = Serializer.Deserialise<DebugSettingsData>(StorageName, StorageGroup, StorageLocation.PlayerPref) ?? new DebugSettingsData();
            }
            return data;
        }
    }

    private static IDataSerializer Serializer
    {
        // Looked up on each use rather than cached.
        get { return DataSerializationManager.Instance.GetSerializer(StorageFormat.Json); }
    }

    private void Save()
    {
        // Writes the whole record, not just the changed field.
        Serializer.Seralize(data, StorageName, StorageGroup, StorageLocation.PlayerPref);
    }
}
