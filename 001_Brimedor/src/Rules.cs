/*
 * Loads every rule table the game uses from protobuf-serialized text assets and exposes them
 * through static properties. RuleLoader<TRule> handles one table: it tries the cached "rules"
 * asset bundle, falls back to Resources under Rules/, deserializes into a fresh TRule, then runs
 * the table's post-processing and raises OnRuleChanged. The Rules singleton creates one loader per
 * table in LoadAllRules, which runs from Awake or from the editor hook. It then marks itself
 * loaded and notifies listeners registered through AddRulesChangedListener. The table properties
 * read straight from the loader fields, so LoadAllRules must have run before they are used.
 */
using System;
using System.Diagnostics;
using System.IO;
using AssetBundles;
using Prime31;
using TrollsModel.Rules;
using TrollsModel.ShopRules;
using TrollsModel.TutorialRules;
using UnityEngine;
using TrollsModel;
using Debug = UnityEngine.Debug;
using Object = UnityEngine.Object;

/// <summary>
/// Folder paths built from Application.dataPath and the CSV config's project folder, computed once
/// when the class is first used.
/// </summary>
public static class RuleLoaderPaths
{
    public static readonly string BinaryRuleFolderFilepath = Application.dataPath + "/Resources/Rules/";
    public static readonly string JsonCacheFilepath = Application.dataPath + "/../Brimedor/Cache/Rules/Json/";
    public static readonly string JsonSourceFilepath = Brimedor.CSV.CSVRuleConfig.ProjectFolder + "Assets/Rules/JsonSource/";
}


/// <summary>
/// Owns one deserialized rule object; the new() constraint lets ImportRuleFile create an empty
/// instance for the deserializer to fill.
/// </summary>
public class RuleLoader<TRule> where TRule : class, IRule, new()
{
    public RuleLoader(string resourceName)
    {
        this.resourceName = resourceName;
    }


    public TRule Rules
    {
        get
        {
            return rules;
        }
        private set
        {
            // A null value is logged as an error but still stored, so Rules can be null after a
            // failed load.
            if (value == null)
            {
                Log.Error("Rules", ErrorCode.Rules_FailedRuleLoad, "Rules were set to null! Invalid data from load?");
            }
            rules = value;
        }
    }

    /// <summary>
    /// Sets up the rule name and the serializer.
    /// </summary>
    public void Initialize()
    {
        // Strips "Rules" from the resource name; for example, "SpellRules" becomes "Spell".
        RuleName = resourceName.Replace("Rules", string.Empty);
        serialiser = Brimedor.Storage.DataSerializationManager.Instance.GetSerializer(Brimedor.Storage.StorageFormat.Proto);
    }

    public void Load()
    {
        LoadGameRules();
    }

    private void LoadGameRules()
    {
        // A failed import leaves Rules null and returns early, so neither post-processing nor
        // OnRuleChanged runs.
        Rules = ImportRuleFile(resourceName);
        if (Rules == null)
        {
            return;
        }

        // The success flag is ignored, so OnRuleChanged fires even when post-processing failed.
        PostProcessRules();

        if (OnRuleChanged != null)
        {
            OnRuleChanged(resourceName);
        }
    }

    /// <summary>
    /// Rules loading has to be follwed by Post processing.
    /// </summary>
    /// <returns><c>true</c>, if rules was posted, <c>false</c> otherwise.</returns>
    private bool PostProcessRules()
    {
        try
        {
            // Both catch branches log and return false; the ArgumentException branch only adds a
            // more specific message.
            Rules.PostProcessRules();
        }
        catch (ArgumentException ex)
        {
            Log.Error("Game", ErrorCode.Rules_FailedRulePostProcess, "Post processing rules failed. Most likely UpgradeId is missing. " + ex.Message + "\n\n" + ex.StackTrace);
            return false;
        }
        catch (Exception ex)
        {
            Log.Error("Game", ErrorCode.Rules_FailedRulePostProcess, "Post processing rules failed: " + ex.Message + "\n\n" + ex.StackTrace);
            return false;
        }
        return true;
    }

    private string RuleName { get; set; }

    private TextAsset GetRuleFromBundle(string ruleName)
    {
        // Returns null, so the caller falls back to Resources, when the bundle service singleton
        // is missing or not ready.
        if (Singleton<AssetBundleService>.Instance != null)
        {
            if (Singleton<AssetBundleService>.Instance.IsReady)
            {
                TextAsset text = null;

                try
                {
                    var ruleBundle = AssetBundleService.LoadCachedBundle("rules");


                    text = ruleBundle.LoadAsset<TextAsset>(ruleName);

                    // Unload(false) frees the bundle but keeps assets already loaded from it, so
                    // the returned TextAsset stays usable.
                    ruleBundle.Unload(false);

                    return text;
                }
                catch (Exception ex)
                {
                    Log.Error("AssetBundle", ErrorCode.AssetBundle_FailedToLoadRules, "Issues unloading the rule bundle '" + ruleName + "'. Caught exception: " + ex.Message + "\n\n" + ex.StackTrace);
                    // If the exception came after LoadAsset, for example from Unload, the text
                    // already loaded is still returned.
                    if (text != null)
                        return text;

                    return null;
                }
            }
        }

        return null;
    }

    private TRule ImportRuleFile(string ruleName)
    {
        //Attempt to load from the bundle
        TextAsset ruleFromBundle = GetRuleFromBundle(ruleName);
        if (ruleFromBundle == null)
        {
            var path = "Rules/" + ruleName;
            // Fallback Resources path, for example "Rules/SpellRules".
            ruleFromBundle = Resources.Load(path, typeof(TextAsset)) as TextAsset;
        }

        if (ruleFromBundle == null)
        {
            Log.Error("Rules", ErrorCode.Rules_CouldNotFindRule, "Unable to find rule Resource for '" + ruleName + "'.");
            return null;
        }

        // The missing-asset, null-byte and empty-byte cases each get their own log message under
        // the same error code.
        if (ruleFromBundle.bytes == null)
        {
            Log.Error("Rules", ErrorCode.Rules_CouldNotFindRule, "Rule Resource '" + ruleName + "' contains no bytes.");
            return null;
        }

        if (ruleFromBundle.bytes.Length == 0)
        {
            Log.Error("Rules", ErrorCode.Rules_CouldNotFindRule, "Rule Resource '" + ruleName + "' contains 0 bytes.");
            return null;
        }

        var stream = new MemoryStream(ruleFromBundle.bytes);

        // The deserializer receives this pre-built instance along with its type.
        TRule rules = new TRule();

        try
        {
            // A MissingFieldException is swallowed and the possibly partial object is kept; any
            // other exception propagates out of Load to the catch in Rules.LoadRules.
            Protobufs.Serializer.Deserialize(stream, rules, typeof(TRule));
        }
        catch (MissingFieldException)
        {
        }

        if (rules == null)
        {
            Log.Error("Rules", ErrorCode.Rules_CouldNotFindRule, "Rule Resource '" + ruleName + "' deserialized to null object.");
            return null;
        }

        // The stream is closed and the asset unloaded only on this path.
        stream.Close();

        Resources.UnloadAsset(ruleFromBundle);

        return rules;
    }

    /// <summary>
    /// Receives resourceName after each load that produced non-null rules.
    /// </summary>
    public Action<string> OnRuleChanged;

    private string FileName { get; set; }

    private bool IgnoreNextRuleChange { get; set; }

    private TRule rules;
    private Brimedor.Storage.IDataSerializer serialiser;
    private readonly string resourceName;
}


/// <summary>
/// This is a singleton for loading and storing all rules downloaded from the server.
/// These versions of rules come via: Server Customers folder -> DeliverCustomerData script -> QA App SVN Repository
/// </summary>
public class Rules : ServiceSingleton<Rules>
{
    public Rules()
        : base()
    {
    }

    /// <summary>
    /// Holds the GameRules root table; Settings guards against this loader being absent.
    /// </summary>
    private static RuleLoader<GameRules> gameRulesLoader = null;
    public static bool IsLoaded
    {
        get
        {
            // Set at the end of LoadAllRules even when individual tables failed to load.
            return loaded;
        }
    }

    #region ~ReadOnly variables~

    public static SettingsRule Settings
    {
        get
        {
            if (gameRulesLoader == null)
            {
                return null;
            }

            // Null before LoadAllRules runs, or when GameRules failed to load.
            return gameRulesLoader.Rules == null ? null : gameRulesLoader.Rules.Settings;
        }
    }


    /// <summary>
    /// These table getters have no guard: before LoadAllRules the loader field is null and access
    /// throws a NullReferenceException, and after a failed load they return null.
    /// </summary>
    public static RuleDictionary<AchievementRule> Achievements
    {
        get
        {
            return achievements.Rules;
        }
    }
    public static RuleDictionary<ArmyRule> Army
    {
        get
        {
            return armies.Rules;
        }
    }
    public static RuleDictionary<BuffRule> Buffs
    {
        get
        {
            return buffs.Rules;
        }
    }
    public static RuleDictionary<BuildingRule> Buildings
    {
        get
        {
            return buildings.Rules;
        }
    }
    public static RuleDictionary<CampaignRule> Campaigns
    {
        get
        {
            return campaigns.Rules;
        }
    }
    public static RuleDictionary<LaneRule> Lanes
    {
        get
        {
            return lanes.Rules;
        }
    }
    public static LevelRuleDictionary Levels
    {
        get
        {
            return levels.Rules;
        }
    }
    public static RuleDictionary<LevelRewardRule> LevelRewards
    {
        get
        {
            return levelRewards.Rules;
        }
    }
    public static RuleDictionary<LevelTemplateRule> LevelTemplates
    {
        get
        {
            return levelTemplates.Rules;
        }
    }

    public static RuleDictionary<ObjectiveRule> Objectives
    {
        get
        {
            return objectives.Rules;
        }
    }
    public static RuleDictionary<OfferRule> Offers
    {
        get
        {
            return offers.Rules;
        }
    }
    public static RuleDictionary<PowerCurveRule> PowerCurves
    {
        get
        {
            return powerCurves.Rules;
        }
    }
    public static RuleDictionary<ResourceRule> Resources
    {
        get
        {
            return resources.Rules;
        }
    }
    public static RuleDictionary<SpellRule> Spells
    {
        get
        {
            return spells.Rules;
        }
    }
    public static RuleDictionary<TileMapRule> TileMaps
    {
        get
        {
            return tileMaps.Rules;
        }
    }
    public static RuleDictionary<TimedEventRule> TimedEvents
    {
        get
        {
            return timedEvents.Rules;
        }
    }
    public static RuleDictionary<TutorialRule> Tutorials
    {
        get
        {
            return tutorials.Rules;
        }
    }
    public static RuleDictionary<UnitRule> Units
    {
        get
        {
            return units.Rules;
        }
    }
    public static RuleDictionary<UpgradeRule> Upgrades
    {
        get
        {
            return upgrades.Rules;
        }
    }
    public static RuleDictionary<VillageEntityRule> VillageEntities
    {
        get
        {
            return villageEntities.Rules;
        }
    }
    public static RuleDictionary<LevelBackgroundRule> LevelBackgrounds
    {
        get
        {
            return levelBackgrounds.Rules;
        }
    }
    #endregion

    private static string RuleDirectory
    {
        get
        {
            return Application.dataPath + "/Resources/Rules/";
        }
    }

    private static RuleLoader<RuleDictionary<AchievementRule>> achievements;
    private static RuleLoader<RuleDictionary<ArmyRule>> armies;
    private static RuleLoader<RuleDictionary<BuffRule>> buffs;
    private static RuleLoader<RuleDictionary<CampaignRule>> campaigns;
    private static RuleLoader<RuleDictionary<BuildingRule>> buildings;
    private static RuleLoader<RuleDictionary<LaneRule>> lanes;
    private static RuleLoader<LevelRuleDictionary> levels;
    private static RuleLoader<RuleDictionary<LevelRewardRule>> levelRewards;
    private static RuleLoader<RuleDictionary<LevelTemplateRule>> levelTemplates;
    private static RuleLoader<RuleDictionary<ObjectiveRule>> objectives;
    private static RuleLoader<RuleDictionary<OfferRule>> offers;
    private static RuleLoader<RuleDictionary<PowerCurveRule>> powerCurves;
    private static RuleLoader<RuleDictionary<ResourceRule>> resources;
    private static RuleLoader<RuleDictionary<SpellRule>> spells;
    private static RuleLoader<RuleDictionary<TileMapRule>> tileMaps;
    private static RuleLoader<RuleDictionary<TimedEventRule>> timedEvents;
    private static RuleLoader<RuleDictionary<TutorialRule>> tutorials;
    private static RuleLoader<RuleDictionary<UnitRule>> units;
    private static RuleLoader<RuleDictionary<UpgradeRule>> upgrades;
    private static RuleLoader<RuleDictionary<VillageEntityRule>> villageEntities;
    private static RuleLoader<RuleDictionary<LevelBackgroundRule>> levelBackgrounds;

    private static GameRules root;

    private static bool loaded;

    /// <summary>
    /// Seen as Rules can never be null, there is a chance that a consumer class will attempt to request rules as expected before they are actually ready. 
    /// Therefore this function allows the request to be queued after being checked at initialisation or when reset with the new rules, 
    /// such that they are always responsible for knowing the Rules are updated.
    /// </summary>
    /// <param name="listener">The Delegate to add to the event</param>
    /// <param name="invoke">Invoke the event on adding if the event data is available (normally if somebody has added this listener late after Rules have been loaded)</param>
    public static void AddRulesChangedListener(Action listener, bool invoke = true)
    {
        // Unregister this first incase of multiple calls
        Instance.RulesChanged -= listener;
        Instance.RulesChanged += listener;
        // Late registrants are called at once when rules are already loaded; pass invoke as false
        // to wait for the next LoadAllRules.
        if (invoke && IsLoaded)
        {
            listener.Invoke();
        }
    }

    public static void DeregisterRulesChangedListener(Action listener)
    {
        // Returns quietly when no singleton exists, unlike AddRulesChangedListener, which always
        // goes through Instance.
        if (!HasInstance())
        {
            return;
        }
        Instance.RulesChanged -= listener;
    }

    private event Action RulesChanged;

    public override void Awake()
    {
        // Base setup runs first, then every table loads synchronously as the singleton wakes.
        base.Awake();
        LoadAllRules();
    }
    private static RuleLoader<TRule> LoadRules<TRule>(string resourceName)
        where TRule : class, IRule, new()
    {
        RuleLoader<TRule> rule = new RuleLoader<TRule>(resourceName);

        // Exceptions are logged and swallowed, and the loader is still returned, so a failed table
        // leaves a loader whose Rules is null rather than a null field. If Initialize throws, Load
        // is never called.
        try
        {
            rule.Initialize();
            rule.Load();
        }
        catch (Exception e)
        {
            Debug.LogError("Caught exception when loading rules '" + resourceName + "': " + e);
            Debug.LogError(e.Message + " " + e.StackTrace + " " + e.InnerException);
        }
        return rule;
    }

    public static void LoadAllRules()
    {
        //Load these in before all else
        armies = LoadRules<RuleDictionary<ArmyRule>>("ArmyRules");
        gameRulesLoader = LoadRules<GameRules>("GameRules");

        //...and then load in the rest
        powerCurves = LoadRules<RuleDictionary<PowerCurveRule>>("PowerCurveRules");
        // The remaining tables load independently, in the order listed; one failing does not stop
        // the others.
        achievements = LoadRules<RuleDictionary<AchievementRule>>("AchievementRules");
        campaigns = LoadRules<RuleDictionary<CampaignRule>>("CampaignRules");
        offers = LoadRules<RuleDictionary<OfferRule>>("OfferRules");
        upgrades = LoadRules<RuleDictionary<UpgradeRule>>("UpgradeRules");
        buildings = LoadRules<RuleDictionary<BuildingRule>>("BuildingRules");
        units = LoadRules<RuleDictionary<UnitRule>>("UnitRules");
        levelRewards = LoadRules<RuleDictionary<LevelRewardRule>>("LevelRewardRules");
        levelTemplates = LoadRules<RuleDictionary<LevelTemplateRule>>("LevelTemplateRules");
        objectives = LoadRules<RuleDictionary<ObjectiveRule>>("ObjectiveRules");
        tileMaps = LoadRules<RuleDictionary<TileMapRule>>("TileMapRules");
        timedEvents = LoadRules<RuleDictionary<TimedEventRule>>("TimedEventRules");
        tutorials = LoadRules<RuleDictionary<TutorialRule>>("TutorialRules");
        spells = LoadRules<RuleDictionary<SpellRule>>("SpellRules");
        lanes = LoadRules<RuleDictionary<LaneRule>>("LaneRules");
        resources = LoadRules<RuleDictionary<ResourceRule>>("ResourceRules");
        levels = LoadRules<LevelRuleDictionary>("LevelRules");
        buffs = LoadRules<RuleDictionary<BuffRule>>("BuffRules");
        villageEntities = LoadRules<RuleDictionary<VillageEntityRule>>("VillageEntityRules");
        levelBackgrounds = LoadRules<RuleDictionary<LevelBackgroundRule>>("LevelBackgroundRules");

        // The flag is set whatever the individual results were. HasInstance lets static calls such
        // as LoadRulesInEditor finish without a singleton, in which case no listener is notified.
        loaded = true;
        if (Rules.HasInstance())
        {
            Instance.NotifyRulesChanged();
        }
    }


    private void NotifyRulesChanged()
    {
        // The null check covers the case where nobody has subscribed yet.
        if (RulesChanged != null)
        {
            RulesChanged();
        }
    }

    #region EDITOR
    /// <summary>
    /// Calls to this method are compiled out unless the UNITY_EDITOR symbol is defined.
    /// </summary>
    [Conditional("UNITY_EDITOR")]
    public static void LoadRulesInEditor()
    {
        LoadAllRules();
    }
    #endregion EDITOR
}
