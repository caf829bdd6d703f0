/*
 * Keeps one GameProgressData in memory and mirrors game events into it. Initialize subscribes to
 * the Stage events, and their handlers either bump counters through Count or record the last
 * stage; each handler ignores events until Load has set Loaded. Every change sets the dirty flag.
 * Save runs from LateUpdate and on pause, clears the flag and uploads the whole progress, so many
 * changes in one frame cost one upload. The gold Resource and Currencies are kept in step in both
 * directions by OnCurrencyChanged and OnGoldValueChanged. The static accessors read Instance.Data,
 * so they need Load to have run first.
 */
using System.Collections.Generic;
using TrollsModel;
using TrollsModel.Rules;

/// <summary>
/// The player's local progress: levels, armies, tutorial times, experience, counts of wins,
/// placements, casts and kills, locations viewed and the last played stage. Load reads it from the
/// account's save game (empty for a new account); every change marked with SetDirty is uploaded
/// through LoginServer.UploadSaveGame at the end of the frame, or when the application pauses.
/// Gold shows the account's gold; a value set through it is the balance Currencies holds.
/// </summary>
public class GameProgress : Singleton<GameProgress>
{
    private readonly Resource gold = new Resource();
    /// <summary>
    /// Set by SetDirty and cleared by Load and by an upload; while it stays set and the player is
    /// not logged in, every LateUpdate tries again.
    /// </summary>
    private bool dirty;

    public GameProgressData Data { get; private set; }

    public bool Loaded { get; private set; }

    public static bool IsLoaded { get { return HasInstance() && Instance.Loaded; } }

    public Resource Gold { get { return gold; } }

    public List<ArmyData> Armies { get { return Data.Armies; } }

    public string LastPlayedStageName { get { return Data.LastPlayedStageName; } }

    /// <summary>
    /// Setting it marks the progress dirty, so the new total goes up with the next Save.
    /// </summary>
    public static int Experience
    {
        get { return Instance.Data.Experience; }
        set
        {
            Instance.Data.Experience = value;
            Instance.SetDirty();
        }
    }

    public static int InviteRewardsAcceptedCount
    {
        get { return Instance.Data.InviteRewardsAcceptedCount; }
        set
        {
            Instance.Data.InviteRewardsAcceptedCount = value;
            Instance.SetDirty();
        }
    }

    /// <summary>
    /// These return the live dictionaries; adding to them directly does not set the dirty flag,
    /// unlike going through Count.
    /// </summary>
    public static Dictionary<LevelType, int> LevelTypeWinCounts { get { return Instance.Data.LevelTypeWinCounts; } }

    public static Dictionary<string, int> UnitPlaceCounts { get { return Instance.Data.UnitPlaceCounts; } }

    public static Dictionary<string, int> SpellCastCounts { get { return Instance.Data.SpellCastCounts; } }

    /// <summary>
    /// The stage last played in the named campaign, or null when the last stage was elsewhere.
    /// </summary>
    public static string GetLastPlayedStageName(string campaignName)
    {
        var data = Instance.Data;
        return data.LastPlayedCampaignName == campaignName ? data.LastPlayedStageName : null;
    }

    public void Load(string saveGame)
    {
        // A null or empty save game starts fresh progress stamped with its creation time;
        // otherwise the Base64 protobuf text is decoded.
        var data = string.IsNullOrEmpty(saveGame)
            ? new GameProgressData { UtcCreatedTime = Clock.UtcNow }
            : Protobufs.ToData<GameProgressData>(saveGame);
        // Each collection is made non-null here, so the rest of the class can add to it and look
        // things up without null checks.
        data.LevelsCompleted = data.LevelsCompleted ?? new List<string>();
        data.LevelsUnlocked = data.LevelsUnlocked ?? new List<string>();
        data.Armies = data.Armies ?? new List<ArmyData>();
        data.Tutorial = data.Tutorial ?? new TutorialData();
        data.VikingKillCounts = data.VikingKillCounts ?? new Dictionary<string, int>();
        data.UnitPlaceCounts = data.UnitPlaceCounts ?? new Dictionary<string, int>();
        data.SpellCastCounts = data.SpellCastCounts ?? new Dictionary<string, int>();
        data.LevelTypeWinCounts = data.LevelTypeWinCounts ?? new Dictionary<LevelType, int>();
        data.ViewedLocations = data.ViewedLocations ?? new List<LocationType>();
        // FillArmy does the same for the unit, spell and ultimate lists of every army.
        foreach (var army in data.Armies)
        {
            FillArmy(army);
        }

        Data = data;
        // The gold shown is taken from Currencies, not from the save game.
        gold.UpdateValueAndApparentImmediate(Currencies.Get(Currency.Gold));
        // A freshly loaded state matches the save, so nothing is uploaded until something changes.
        dirty = false;
        Loaded = true;
    }

    /// <summary>
    /// The progress in save-game form: the Base64 text of its protobuf message.
    /// </summary>
    public string ToSaveGame()
    {
        return Protobufs.ToBase64(Data);
    }

    public void SetDirty()
    {
        dirty = true;
    }

    public ArmyData AddArmy(ArmyRule armyRule)
    {
        var army = FillArmy(new ArmyData { Name = armyRule.Name });
        Data.Armies.Add(army);
        SetDirty();
        return army;
    }

    public bool IsLocationViewed(LocationType location)
    {
        return Data.ViewedLocations.Contains(location);
    }

    public void AddLocationViewed(LocationType location)
    {
        if (!IsLocationViewed(location))
        {
            Data.ViewedLocations.Add(location);
            SetDirty();
        }
    }

    protected override void Initialize()
    {
        // The gold handler is hooked here and nowhere else; the Stage events that follow feed the
        // counters and the last played stage.
        gold.ValueChanged += OnGoldValueChanged;
        Currencies.CurrencyChanged += OnCurrencyChanged;
        Stage.LevelStartedEvent += OnLevelStarted;
        Stage.LevelEndedEvent += OnLevelEnded;
        Stage.UnitPlaced += OnUnitPlaced;
        Stage.SpellCast += OnSpellCast;
        Stage.VikingKilledEvent += OnVikingKilled;
    }

    protected override void Shutdown()
    {
        Currencies.CurrencyChanged -= OnCurrencyChanged;
        Stage.LevelStartedEvent -= OnLevelStarted;
        Stage.LevelEndedEvent -= OnLevelEnded;
        Stage.UnitPlaced -= OnUnitPlaced;
        Stage.SpellCast -= OnSpellCast;
        Stage.VikingKilledEvent -= OnVikingKilled;
    }

    public void LateUpdate()
    {
        Save();
    }

    public void OnApplicationPause(bool paused)
    {
        if (paused)
        {
            Save();
        }
    }

    /// <summary>
    /// Uploads the progress when it changed and the player is logged in.
    /// </summary>
    private void Save()
    {
        // Dirty is cleared before the upload, so a change made afterwards marks it again and goes
        // up with a later Save; without a login the flag stays set for the next try.
        if (dirty && Loaded && LoginServer.LoggedIn)
        {
            dirty = false;
            LoginServer.Instance.UploadSaveGame(ToSaveGame());
        }
    }

    private static ArmyData FillArmy(ArmyData army)
    {
        army.Units = army.Units ?? new List<string>();
        army.Spells = army.Spells ?? new List<string>();
        army.Ultimates = army.Ultimates ?? new List<string>();
        return army;
    }

    private void Count<TKey>(Dictionary<TKey, int> counts, TKey key)
    {
        // TryGetValue leaves count at 0 for a new key, so the first event stores 1: the first
        // placement of a unit gives 1 for its name, the next gives 2.
        int count;
        counts.TryGetValue(key, out count);
        counts[key] = count + 1;
        SetDirty();
    }

    private void OnCurrencyChanged(Currency currency, int amount)
    {
        if (currency == Currency.Gold)
        {
            // Only gold changes reach the Resource; changes to other currencies are ignored.
            gold.UpdateValueAndApparent(amount, false);
        }
    }

    private static void OnGoldValueChanged(int value)
    {
        // Removes the difference from the balance: a balance of 100 and a new value of 70 removes
        // 30. A value that already equals the balance removes nothing.
        int balance = Currencies.Get(Currency.Gold);
        if (value != balance)
        {
            Currencies.Remove(Currency.Gold, balance - value);
        }
    }

    /// <summary>
    /// Records the stage, and the campaign that lists it, as last played.
    /// </summary>
    private void OnLevelStarted(LevelRule levelRule)
    {
        // Before Load, Data is null, so the event is dropped; the handlers below keep the same
        // guard.
        if (!Loaded)
        {
            return;
        }

        Data.LastPlayedStageName = levelRule.Name;
        // Takes the first campaign whose level list names this level; when none does, the last
        // campaign name stays as it was.
        var campaign = Rules.Campaigns.Values.FindFirstOrDefault(rule => rule.LevelNames != null && rule.LevelNames.Contains(levelRule.Name));
        if (campaign != null)
        {
            Data.LastPlayedCampaignName = campaign.Name;
        }
        SetDirty();
    }

    private void OnLevelEnded(LevelRule levelRule, LevelEndType levelEndType)
    {
        // Only victories are counted, keyed by the level's type.
        if (Loaded && levelEndType == LevelEndType.Victory)
        {
            Count(Data.LevelTypeWinCounts, levelRule.Type);
        }
    }

    private void OnUnitPlaced(string unitName)
    {
        if (Loaded)
        {
            Count(Data.UnitPlaceCounts, unitName);
        }
    }

    private void OnSpellCast(UpgradeRule rule)
    {
        if (Loaded)
        {
            Count(Data.SpellCastCounts, rule.UpgradedEntityName);
        }
    }

    private void OnVikingKilled(Viking viking)
    {
        // A null viking is skipped; kills are counted by the viking's unit rule name.
        if (Loaded && viking != null)
        {
            Count(Data.VikingKillCounts, viking.UnitRule.Name);
        }
    }
}
