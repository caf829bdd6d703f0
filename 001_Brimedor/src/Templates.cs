/*
 * Builds a playable level description from rule data, with random choices throughout.
 * GenerateLevel starts from a default Template, layers the named level templates and an optional
 * override onto it, and picks one power curve. It then interpolates per-block enemy budgets for
 * the level's power level, buys normal and special enemy lists against those budgets, and spreads
 * the purchases over timed blocks with lane choices. It also places the tile map's pre-spawned
 * units. The private Template object carries all intermediate state from one step to the next, so
 * the steps must run in the order GenerateLevel calls them.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;
using System.Text;
using JetBrains.Annotations;
using TrollsModel.Rules;
using UnityEngine;
using Debug = UnityEngine.Debug;
using Random = UnityEngine.Random;

[UsedImplicitly]
public class Templates : Singleton<Templates>
{
    private void Start()
    {
        // Registers the handler for rule changes; Shutdown removes the same handler, so the two
        // calls stay paired over the singleton's lifetime.
        Rules.AddRulesChangedListener(OnRulesChanged, true);
    }

    protected override void Shutdown()
    {
        Rules.DeregisterRulesChangedListener(OnRulesChanged);
    }

    /// <summary>
    /// Copies onto the template only the fields this rule actually sets: null lists, empty strings
    /// and non-positive sizes leave earlier values in place. Name lookups that fail are logged and
    /// also keep the earlier value, so a bad reference never clears a field. Because of this,
    /// repeated calls act as layers where the last rule to set a field wins.
    /// </summary>
    private void ApplyLevelTemplateRule(Template template, LevelRule levelRule,
        LevelTemplateRule levelTemplateRule)
    {
        var powerCurveNames = levelTemplateRule.PowerCurves;
        if (powerCurveNames != null)
        {
            template.PowerCurveNames = powerCurveNames;
        }

        if (levelTemplateRule.SpecialEnemyWeights != null && levelTemplateRule.SpecialEnemyWeights.Count > 0)
        {
            // The special enemy weight set is chosen by the template's power level, which comes
            // from the level rule and is not changed by any template layer.
            var rule = FindByPowerLevel(levelTemplateRule.SpecialEnemyWeights, template.PowerLevel);
            if (rule == null)
            {
                Log.Error("CreateLevel", ErrorCode.Rules,
                    "SpecialEnemyWeight not found in template " + template.Name + " for power level " + template.PowerLevel,
                    null);
            }
            else
            {
                template.SpecialEnemyWeight = rule;
            }
        }

        if (!string.IsNullOrEmpty(levelTemplateRule.TileMap))
        {
            var tileMap = Rules.TileMaps.TryGetValue(levelTemplateRule.TileMap);
            if (tileMap != null)
            {
                template.TileMap = tileMap;
            }
            else
            {
                Log.Error("CreateLevel", ErrorCode.Rules,
                    "TileMap '" + levelTemplateRule.TileMap + "' in template " + template.Name +
                    " not found when generating level " + levelRule.Name + ".", null);
            }
        }

        if (!string.IsNullOrEmpty(levelTemplateRule.Lane))
        {
            var lane = Rules.Lanes.TryGetValue(levelTemplateRule.Lane);
            if (lane != null)
            {
                template.Lane = lane;
            }
            else
            {
                Log.Error("CreateLevel", ErrorCode.Rules,
                    "Lane '" + levelTemplateRule.Lane + "' in template " + template.Name +
                    " not found when generating level " + levelRule.Name + ".", null);
            }
        }

        if (!string.IsNullOrEmpty(levelTemplateRule.Resource))
        {
            var resource = Rules.Resources.TryGetValue(levelTemplateRule.Resource);
            if (resource != null)
            {
                template.Resource = resource;
            }
            else
            {
                Log.Error("CreateLevel", ErrorCode.Rules,
                    "Resource '" + levelTemplateRule.Resource + "' in template " + template.Name +
                    " not found when generating level " + levelRule.Name + ".", null);
            }
        }

        if (levelTemplateRule.Objectives != null)
            template.ObjectiveNames = levelTemplateRule.Objectives;

        if (levelTemplateRule.Width > 0)
            template.Width = levelTemplateRule.Width;

        if (levelTemplateRule.Height > 0)
            template.Height = levelTemplateRule.Height;

        if (!string.IsNullOrEmpty(levelTemplateRule.Army))
        {
            var army = Rules.Army.TryGetValue(levelTemplateRule.Army);
            if (army != null)
            {
                template.Army = army;
            }
            else
            {
                Log.Error("CreateLevel", ErrorCode.Rules,
                    "Army '" + levelTemplateRule.Army + "' in template " + template.Name +
                    " not found when generating level " + levelRule.Name + ".", null);
            }
        }

        if (!string.IsNullOrEmpty(levelTemplateRule.AmbienceSound))
        {
            template.AmbienceSound = levelTemplateRule.AmbienceSound;
        }

        if (levelTemplateRule.MusicPlaylist != null)
        {
            template.MusicPlaylist = levelTemplateRule.MusicPlaylist;
        }

        if (!string.IsNullOrEmpty(levelTemplateRule.Background))
        {
            var background = Rules.LevelBackgrounds.TryGetValue(levelTemplateRule.Background);
            if (background != null)
            {
                template.Background = background;
            }
            else
            {
                Log.Error("CreateLevel", ErrorCode.Rules,
                    "Background '" + levelTemplateRule.Background + "' in template " + template.Name +
                    " not found when generating level " + levelRule.Name + ".", null);
            }
        }
    }

    /// <summary>
    /// Field values resolve in this order: defaults, then each listed template in list order, then
    /// TemplateOverride last so it wins over all of them. Later steps read what earlier ones wrote.
    /// ComputeBudget fills Budgets, Durations, Waves and Breaks, which CreateEnemyLists then
    /// indexes block by block.
    /// </summary>
    public GeneratedLevel GenerateLevel(LevelRule levelRule)
    {
        var template = CreateDefaultTemplate(levelRule);

        var templatesFound = false;
        for (var i = 0; i < levelRule.Templates.Count; i++)
        {
            var templateName = levelRule.Templates[i];
            var levelTemplate = Rules.LevelTemplates.TryGetValue(templateName);
            if (levelTemplate == null)
            {
				// A missing template is logged and skipped, and the remaining names are still
				// applied.
				Log.Error("CreateLevel", ErrorCode.Rules, "Template '" + templateName + "' not found when generating level " + levelRule.Name, null);
            }
            else
            {
                templatesFound = true;
                ApplyLevelTemplateRule(template, levelRule, levelTemplate);
            }
        }

        // The level is still generated from defaults (plus any override) even when no listed
        // template matched, so this is only a logged warning.
        if (!templatesFound)
        {
            Log.Error("CreateLevel", ErrorCode.Rules, "No default level template rules were applied. Is there atleast an override?", null);
        }

        if (levelRule.TemplateOverride != null)
        {
            ApplyLevelTemplateRule(template, levelRule, levelRule.TemplateOverride);
        }

        // One curve is picked at random from the merged template's names; the lookups below all
        // use this same curve, so counts, weights and budgets stay consistent with each other.
        var randomPowerCurves = PickRandomPowerCurves(levelRule, template);

        template.SpecialEnemy = FindByPowerLevel(randomPowerCurves.SpecialEnemyCounts, levelRule.PowerLevel);

        template.NormalEnemyWeight = FindByPowerLevel(randomPowerCurves.NormalEnemyWeights, levelRule.PowerLevel);

        template.EnemyPowerLevelRule = FindByPowerLevel(randomPowerCurves.EnemiesForPowerLevels, levelRule.PowerLevel);

        // Must run before CreateEnemyLists, which reads the budgets, durations, wave flags and
        // breaks this stores on the template.
        ComputeBudget(template.PowerLevel, randomPowerCurves, template);
        List<float> milestones;
        float totalDuration;
        var enemySpawnList = CreateEnemyLists(template, randomPowerCurves, out milestones, out totalDuration);

        var generatedLevel =
            new GeneratedLevel(
                levelRule.Name,
                template.Background,
                enemySpawnList,
                milestones,
                CreatePreSpawnedUnits(template),
                FindObjectives(template.ObjectiveNames),
                template.Lane, template.Army)
            {
                MojoAtStart = template.Resource.MojoAtLevelStart + Brimedor.BuildingService.Instance.MojoAtLevelStart,
                MojoPerSecond = template.Resource.MojoPerSecond,
                MojoDisabled = template.Resource.MojoDisabled,
                PowerLevel = template.PowerLevel,
                EnemyLevel = template.EnemyPowerLevelRule.EnemyPowerLevel,
                BossLevel = template.EnemyPowerLevelRule.BossPowerLevel,
                Width = template.Width,
                Height = template.Height,
                Ground = template.Ground,
                TotalDuration = totalDuration,
                AmbienceSound = template.AmbienceSound,
                MusicPlaylist = template.MusicPlaylist
            };

        return generatedLevel;
    }

    /// <summary>
    /// Keeps input order and drops unknown names after logging them, so the result can be shorter
    /// than the input but never holds nulls.
    /// </summary>
    private List<ObjectiveRule> FindObjectives(IEnumerable<string> objectiveNames)
    {
        var result = new List<ObjectiveRule>();

        foreach (var name in objectiveNames)
        {
            var objectiveRule = Rules.Objectives.TryGetValue(name);
            if (objectiveRule != null)
            {
                result.Add(objectiveRule);
            }
            else
            {
                Log.Error("CreateLevel", ErrorCode.Rules, "objective '" + name + "' not found when generating level.",
                    null);
            }
        }
        return result;
    }

    /// <summary>
    /// Picks one name uniformly from the template's list; for example three names give each a
    /// one-in-three chance. An empty or null list, or an unknown name, falls back to the default
    /// curve, so the result is not null as long as that default exists.
    /// </summary>
    private static PowerCurveRule PickRandomPowerCurves(LevelRule levelRule, Template template)
    {
        List<string> curveNames = null;

        if (template.PowerCurveNames != null && template.PowerCurveNames.Count > 0)
            curveNames = template.PowerCurveNames;
        else
        {
            return Rules.PowerCurves.Default;
        }

        var index = UnityEngine.Random.Range(0, (curveNames).Count);
        
        var curveName = curveNames[index];

        var powerCurveRule = Rules.PowerCurves.TryGetValue(curveName);
        if (powerCurveRule == null)
        {
            Log.Error("CreateLevel", ErrorCode.Rules,
                "PowerCurve '" + curveName + "' not found when generating level " + levelRule.Name + ".", null);
            return Rules.PowerCurves.Default;
        }
        return powerCurveRule;
    }

    /// <summary>
    /// Lists every cell of the inclusive rectangle from (X0,Y0) to (X1,Y1) row by row, then keeps
    /// Count of them at random. For example, x 0..2 and y 0..1 give 6 cells; with Count 4 the list
    /// is shuffled and its first 2 entries removed. A Count above the cell total returns every cell
    /// in row order without shuffling.
    /// </summary>
    private static List<Grid> RandomGrids(UnitSetupRule unitSetup)
    {
        var leftUpper = new Grid(unitSetup.X0, unitSetup.Y0);
        var rightLower = new Grid(unitSetup.X1, unitSetup.Y1);
        var count = unitSetup.Count;

        var grids = new List<Grid>();
        for (var y = leftUpper.y; y <= rightLower.y; y++)
        {
            for (var x = leftUpper.x; x <= rightLower.x; x++)
            {
                grids.Add(new Grid(x, y));
            }
        }

        if (count > grids.Count)
        {
            return grids;
        }

        // Shuffling before trimming the front makes the kept cells a random subset rather than
        // always the last cells of the rectangle.
        grids.Shuffle();
        grids.RemoveRange(0, grids.Count - count);

        return grids;
    }

    /// <summary>
    /// Turns each unit setup on the template's tile map into one placement per chosen cell, all
    /// with the setup's level and health percent.
    /// </summary>
    private List<UnitGridSetup> CreatePreSpawnedUnits(Template template)
    {
        var result = new List<UnitGridSetup>();

        if (template.TileMap == null)
        {
            Log.ErrorNullRef("CreateLevel", "template.TileMap. Checking it any tilemaps exists in Rules= " +
                (Rules.TileMaps == null? "null": Rules.TileMaps.Count.ToString()), this);
            return result;
        }
        var unitSetups = template.TileMap.Units;
        if (unitSetups == null)
        {
            return result;
        }

        for (var i = 0; i < unitSetups.Count; i++)
        {
            var unitSetup = unitSetups[i];
            // Cells are drawn before the unit rule is checked, so a setup whose unit is unknown
            // still consumes random numbers and shifts later random results.
            var gridPositions = RandomGrids(unitSetup);
            var unitRule = Brimedor.UnitService.GetRule(unitSetup.Unit);
            if (unitRule == null)
                continue;
            for (var s = 0; s < gridPositions.Count; s++)
            {
                var grid = gridPositions[s];
                // Unaligned units get an offset drawn from -0.5 to 0.5, which keeps them within
                // half a cell of the grid line.
                var perpendicularOffset = unitSetup.AlignToGrid ? 0 : UnityEngine.Random.Range(-0.5f, 0.5f);
                result.Add(new UnitGridSetup(unitRule, unitSetup.Level, grid.x, grid.y, perpendicularOffset,
                    unitSetup.HealthPercent));
            }
        }
        return result;
    }

	/// <summary>
	/// Mutable working state for one GenerateLevel call: defaults go in first, template layers
	/// overwrite it, and budget and enemy steps read and extend it.
	/// </summary>
	private class Template
    {
        public Template()
        {
            Budgets = new Dictionary<BudgetType, Budget>();       
        }

        public string Name { get; set; }
        public EnemyDistributionRule SpecialEnemy { get; set; }
        public EnemyWeightRule NormalEnemyWeight { get; set; }
        public EnemyWeightRule SpecialEnemyWeight { get; set; }
        public EnemyPowerLevelRule EnemyPowerLevelRule { get; set; }
        public TileMapRule TileMap { get; set; }
        public List<int> Durations { get; set; }
        public List<int> Breaks { get; set; }
        public List<bool> Waves { get; set; }
        /// <summary>
        /// Keyed by budget type; ComputeBudget replaces both entries, and CreateEnemyLists expects
        /// both to be present.
        /// </summary>
        public Dictionary<BudgetType, Budget> Budgets { get; private set; }
        public LaneRule Lane { get; set; }
        public int PowerLevel { get; set; }
        public ResourceRule Resource { get; set; }
        public List<string> PowerCurveNames { get; set; }
        public List<string> ObjectiveNames { get; set; }
        public int Width { get; set; }
        public int Height { get; set; }
        public ArmyRule Army { get; set; }
        public string Ground { get; set; }
        public string AmbienceSound { get; set; }
        public string[] MusicPlaylist { get; set; }
        public LevelBackgroundRule Background { get; set; }
    }

	/// <summary>
	/// Weighted pick of a row inside both the lane rule's rows and the unit's allowed rows, never
	/// repeating lastLane while any other row has weight. For example, weights 100,100,100 on rows
	/// 0..2 with lastLane 1 give a total of 200; a draw below 100 picks row 0 and any other draw
	/// picks row 2. When every eligible weight is zero, the pick is uniform over the whole range,
	/// and that range can include lastLane.
	/// </summary>
	private static int RandomLane(IList<int> laneWeight, int lastLane, Template template, int minRow, int maxRow)
	{
		var checkMinRow = Mathf.Max(template.Lane.MinRow, minRow);
		var checkMaxRow = Mathf.Min(template.Lane.MaxRow, maxRow);
		var totalWeight = 0;
		for (var i = checkMinRow; i <= checkMaxRow; i++)
		{
			if (i == lastLane)
				continue;

			totalWeight += laneWeight[i];
		}

		if (totalWeight == 0)
		{
			return Random.Range(checkMinRow, checkMaxRow + 1);
		}

		// Random.Range with integer bounds excludes the upper bound, so w lies in 0..totalWeight-1
		// and the running sum below always passes it.
		var w = UnityEngine.Random.Range(0, totalWeight);
		var k = 0;
		for (var i = checkMinRow; i <= checkMaxRow; i++)
		{
			if (i == lastLane)
				continue;

			k += laneWeight[i];
			if (k > w)
			{
				return i;
			}
		}

		// Only reached when no row is left to return from the loop, for example when the row range
		// is empty; it then draws uniformly.
		return UnityEngine.Random.Range(checkMinRow, checkMaxRow + 1);
	}


	/// <summary>
	/// Takes units from the front of enemyUnits in order and appends a spawn for each one the
	/// budget can pay for, deducting its cost. If the first unit is too expensive it looks further
	/// along the list, so cheaper units behind it can still be bought. Unspent budget stays in the
	/// ref variable and carries into the next block. In the last block cost is ignored, so every
	/// remaining unit is spawned and the budget may end up negative.
	/// </summary>
	private void GetEnemiesForLevel(Template template, int stageEnemyLevel,
        ref int budget,
        ref List<UnitRule> enemyUnits,
        ref List<SpawnTime> enemySpawnList,
        bool lastBlock)
    {
        while (enemyUnits.Count > 0)
        {
            UnitRule rule = null;
            var enemyLevel = 0;
            var cost = 0;
            var j = 0;
            for (; j < enemyUnits.Count; j++)
            {
                rule = enemyUnits[j];
                // The stage enemy level is clamped to the levels the unit defines. For example,
                // level 5 on a unit with 3 levels uses level 3, and level 0 uses level 1; its cost
                // is read from that level.
                enemyLevel = Mathf.Clamp(stageEnemyLevel, 1, rule.Levels.Count);
                cost = rule.Levels[enemyLevel - 1].Enemy.Cost;
                if (lastBlock || cost <= budget)
                {
                    break;
                }
                else
                {
                    rule = null;
                }
            }

            if (rule == null)
            {
                break;
            }

            var spawnTime = new SpawnTime(rule, enemyLevel);
            enemySpawnList.Add(spawnTime);
            budget = budget - cost;
            // Removes at j, the index where the loop stopped, which is the unit just bought.
            enemyUnits.RemoveAt(j);
        }
    }

    /// <summary>
    /// Walks the power curve's blocks in order, keeping a running clock. Each block adds its slice
    /// of the normal and special budgets to the running totals and buys what those totals allow
    /// from the pre-bought lists. The block's spawns are spread over its duration with lanes drawn
    /// by RandomLane, then the block's duration and break advance the clock. Waves, Breaks and both
    /// budget lists are indexed by block, so each must hold at least as many entries as Durations.
    /// </summary>
    private List<SpawnTime> CreateEnemyLists(Template template, PowerCurveRule powerCurve, out List<float> milestones, out float totalDuration)
    {
        milestones = new List<float>();
		// Every row starts at weight 100; the list covers rows 0 through the lane rule's MaxRow,
		// so RandomLane can index any of them directly.
		var laneWeight = Enumerable.Repeat(100, template.Lane.MaxRow + 1).ToList();

		var totalNormalBudget = template.Budgets[BudgetType.Normal].TotalBudget;
		var totalSpecialBudget = template.Budgets[BudgetType.Special].TotalBudget;
        // Both enemy lists are bought up front against the whole level's budget; the per-block
        // budgets below only decide how quickly they are handed out.
        var normalEnemies = CreateNormalEnemyList(template, template.NormalEnemyWeight, totalNormalBudget);
        var specialEnemies = CreateSpecialEnemyList(template, template.SpecialEnemyWeight,
            totalSpecialBudget, template.SpecialEnemy.Count);
        totalDuration = 0f;

        var allSpawnList = new List<SpawnTime>();
        var enemyPowerLevel = template.EnemyPowerLevelRule.EnemyPowerLevel;
        var normalBudget = 0;
        var specialBudget = 0;
        for (var i = 0; i < template.Durations.Count; i++)
        {
            if (template.Waves[i])
            {
                // A milestone records the clock at the start of each block flagged as a wave,
                // before its duration is added.
                milestones.Add(totalDuration);
            }
            var lastBlock = i == template.Durations.Count - 1;
            var duration = template.Durations[i];

            var spawnList = new List<SpawnTime>();

            var currentBudget = template.Budgets[BudgetType.Normal].Budgets[i];
            normalBudget += currentBudget;
            var currentSpecialBudget = template.Budgets[BudgetType.Special].Budgets[i];
            specialBudget += currentSpecialBudget;

            // A block whose own slice is zero buys nothing, even if earlier leftovers are still in
            // the running budget.
            if (currentBudget != 0)
            {
                GetEnemiesForLevel(template, enemyPowerLevel, ref normalBudget, ref normalEnemies, ref spawnList, lastBlock);
            }

            if (currentSpecialBudget != 0)
            {
                GetEnemiesForLevel(template, enemyPowerLevel, ref specialBudget,
                    ref specialEnemies, ref spawnList, lastBlock);
            }
    
            var lastLane = -1;

            if (spawnList.Count > 0)
            {
                spawnList.Shuffle();

                // Each spawn gets an equal slot of the block. For example, 30 seconds and 3 spawns
                // give 10-second slots centred at 5, 15 and 25 seconds after the block start. The
                // jitter of slot × (value − 0.5) × 0.5 moves each spawn by at most 2.5 seconds, so
                // spawns stay inside their own slot.
                var timeBetweenSpawns = (float)duration/spawnList.Count;

                for (var j = 0; j < spawnList.Count; j++)
                {
                    var spawnTime = spawnList[j];
                    var waveTime = totalDuration + ((j + 0.5f) * timeBetweenSpawns);
                    spawnTime.Time = waveTime + (timeBetweenSpawns*(Random.value - 0.5f)*0.5f);

                    var unitLevelRule = spawnTime.EnemyRule.Levels[spawnTime.Level-1].Enemy;
                    // Lane rows are bounded by the level rule of the spawn's level, which may
                    // differ per unit.
                    spawnTime.Lane = RandomLane(laneWeight, lastLane, template, unitLevelRule.MinLane, unitLevelRule.MaxLane);
                    // After each spawn, the chosen row's weight drops to four fifths using integer
                    // math, for example 100 to 80. Every other row gains the unit's cost, so rows
                    // left unused for a while become more and more likely.
                    for (var s = template.Lane.MinRow; s <= template.Lane.MaxRow; s++)
                    {
                        if (s != spawnTime.Lane)
                        {
							laneWeight[s] += unitLevelRule.Cost;
                        }
                        else
                        {
	                        laneWeight[s] = 4 * laneWeight[s] / 5;
                        }
                    }

                    lastLane = spawnTime.Lane;
                }

                allSpawnList.AddRange(spawnList);
            }

             totalDuration = totalDuration + duration;

            // The break is added after the block's duration, so the next block and its milestone
            // start only after the pause.
            totalDuration = totalDuration + template.Breaks[i];
            
        }
        return allSpawnList;
    }

	/// <summary>
	/// Orders spawns by ascending Time.
	/// </summary>
	private static int SpawnTimeComparison(SpawnTime left, SpawnTime right)
    {
        return left.Time.CompareTo(right.Time);
    }

    /// <summary>
    /// Gives each enemy with a positive weight a share of the budget equal to budget × weight / sum
    /// of all weights, using integer division, and buys round(share / cost) copies, with at least
    /// one. For example, budget 1000 with weights 3 and 1 gives shares 750 and 250; a cost of 50
    /// buys 15 copies, while a cost of 300 rounds 0.83 to 1. The list is shuffled so that
    /// GetEnemiesForLevel, which takes units from the front, hands out the types mixed together.
    /// </summary>
    private static List<UnitRule> CreateNormalEnemyList(
        Template template, 
        EnemyWeightRule enemyWeightRule,
        int budget)
    {
        var result = new List<UnitRule>();

        if (enemyWeightRule == null || enemyWeightRule.EnemyWeights == null)
        {
            return result;
        }

        if (enemyWeightRule.EnemyWeights.Count == 0)
            return result;
        
        // The sum includes every weight, so non-positive weights still take part in sizing the
        // other shares even though their enemies are skipped.
        var seafoodWeight = 0;
        foreach (var pair in enemyWeightRule.EnemyWeights)
        {
            seafoodWeight += pair.Value;
        }

        //make sure everyone's buying at least once:
        foreach (var pair in enemyWeightRule.EnemyWeights)
        {
            var name = pair.Key;
            var weight = pair.Value;
            if (weight <= 0)
            {
                continue;
            }
            var enemyRule = Rules.Units.FindFirstOrDefault(unitPair =>
                    unitPair.Key == name
            );
            if (enemyRule == null)
            {
                Log.Error("CreateLevel", ErrorCode.Rules, "Failed to find rule for enemy " + name);
                continue;
            }
          
      
            var cost = GetEnemyCost(enemyRule);
            // A zero cost from GetEnemyCost marks unusable rule data; skipping here also keeps the
            // purchase count from dividing by zero.
            if (cost <= 0)
            {
                Log.Error("CreateLevel", ErrorCode.Rules,
                    template.Name + ": invalid cost for " + name);
                continue;
            }

            var purchaseBudget = budget * (weight) / seafoodWeight;
            var numToPurchase = Mathf.RoundToInt((float)purchaseBudget / cost);
            if (numToPurchase == 0)
                numToPurchase = 1;

            result.AddRange(Enumerable.Repeat(enemyRule, numToPurchase));
        }

        result.Shuffle();
        return result;
    }

    /// <summary>
    /// Chooses up to maxEnemyTypes enemy names by weight, resolves them to unit rules while
    /// dropping unknown names, and spends the budget on them.
    /// </summary>
    private static List<UnitRule> CreateSpecialEnemyList(
        Template template,
        EnemyWeightRule enemyWeightRule,
        int budget, int maxEnemyTypes)
    {
        if (enemyWeightRule == null || enemyWeightRule.EnemyWeights == null)
        {
            return new List<UnitRule>();
        }

        if (enemyWeightRule.EnemyWeights.Count == 0)
            return new List<UnitRule>();

        var nameList = SelectEnemies(enemyWeightRule, maxEnemyTypes);

        var enemyRules = new List<UnitRule>();
        foreach (var name in nameList)
        {
            var enemyRule = Rules.Units.FindFirstOrDefault(pair =>
                    pair.Key == name
            );

            if (enemyRule == null)
            {
                Log.Error("CreateLevel", ErrorCode.Rules, "Failed to find rule for enemy " + name);
                continue;
            }

            enemyRules.Add(enemyRule);
        }

        return PurchaseSpecialEnemies(enemyRules, budget);
    }


    /// <summary>
    /// First buys one of each candidate with a positive cost, even if that drives the budget
    /// negative, so every selected type appears at least once. It then buys random candidates while
    /// budget remains, dropping any that are unusable or that no longer fit. For example, a budget
    /// of 100 with costs 30 and 50 buys both (20 left); the 50 is then dropped, and the 30 is
    /// dropped as well when next drawn. The loop ends once the list is empty or the budget reaches
    /// zero.
    /// </summary>
    private static List<UnitRule> PurchaseSpecialEnemies(List<UnitRule> enemyRules, int budget)
    {
        var result = new List<UnitRule>();

        foreach (var enemyRule in enemyRules)
        {
            var cost = GetEnemyCost(enemyRule);
            if (cost > 0)
            {
                result.Add(enemyRule);
                budget -= cost;
            }
        }

        while (enemyRules.Count > 0 && budget > 0)
        {
            var index = Random.Range(0, enemyRules.Count);
            var enemyRule = enemyRules[index];

            var cost = GetEnemyCost(enemyRule);
            if (cost <= 0 || cost > budget)
            {
                // Removing a candidate that is too expensive ensures the loop ends, since the
                // budget only shrinks and the list only gets shorter.
                enemyRules.RemoveAt(index);
            }
            else
            {
                result.Add(enemyRule);
                budget -= cost;
            }
        }

        PrintPurchasedEnemies(result);

        return result;
    }

    [Conditional("DEBUG")]
    private static void PrintPurchasedEnemies(List<UnitRule> result)
    {
        var stringBuilder = new StringBuilder();
        stringBuilder.Append("Purchased enemies: ");
        foreach (var rule in result)
        {
            stringBuilder.Append(rule.Name);
            stringBuilder.Append(", ");
        }
    }
    

    /// <summary>
    /// Cost is read from the first level only and returns 0 after logging when levels, enemy data
    /// or cost are missing. Callers treat 0 as a reason to skip the enemy.
    /// </summary>
    private static int GetEnemyCost(UnitRule rule)
    {
        var cost = 0;
        if (rule.Levels == null || rule.Levels.Count == 0)
        {
            Log.ErrorNullRef("CreateLevel", " Levels[] in unit rule " + rule.Name);
        }
        else if (rule.Levels[0].Enemy == null)
        {
            Log.ErrorNullRef("CreateLevel", " Levels[].Enemy in unit rule " + rule.Name);
        }
        else if (rule.Levels[0].Enemy.Cost == 0)
        {
            Log.Error(
                "CreateLevel", ErrorCode.Rules, " Levels[].Enemy.Cost in unit rule " + rule.Name + " is 0");
        }
        else
        {
            cost = rule.Levels[0].Enemy.Cost;
        }
        return cost;
    }
    /// <summary>
    /// When no more than maxEnemyTypes names have a positive weight, all of them are returned
    /// without any randomness. Otherwise every entry's weight gets a random bonus from 0 up to
    /// RandomWeight (upper bound excluded), and maxEnemyTypes independent weighted draws are made.
    /// The same name can be chosen more than once, and the loop writes entries with non-positive
    /// weights back into the dictionary, so they can also be drawn.
    /// </summary>
    private static List<string> SelectEnemies(EnemyWeightRule enemyWeightRule, int maxEnemyTypes)
    {
        var vipList = enemyWeightRule.EnemyWeights
            .Where(pair => pair.Value > 0)
            .ToDictionary(pair => pair.Key, pair => pair.Value);

        if (vipList.Count <= maxEnemyTypes)
        {
            return vipList.Keys.ToList();
        }

        var result = new List<string>();

        var sum = 0;
        foreach (var pair in enemyWeightRule.EnemyWeights)
        {
            var weight = pair.Value + Random.Range(0, enemyWeightRule.RandomWeight);
            vipList[pair.Key] = weight;
            sum += weight;
        }

        for (var i = 0; i < maxEnemyTypes; i++)
        {
            // A draw in 0..sum-1 lands in the first entry whose running weight passes it; for
            // example, weights 4 and 6 give draws 0–3 to the first and 4–9 to the second.
            var randomWeight = Random.Range(0, sum);
            var currentWeight = 0;
            foreach (var pair in vipList)
            {
                currentWeight += pair.Value;
                if (randomWeight < currentWeight)
                {
                    result.Add(pair.Key);
                    break;
                }
            }
        }

        return result;
    }
    
    /// <summary>
    /// Baseline values used before any template layer: default rules, a 9×5 field, "Forest" ground
    /// and the default power curve and objective names. No template layer in ApplyLevelTemplateRule
    /// sets Ground, so the value given here is what reaches the generated level.
    /// </summary>
    private Template CreateDefaultTemplate(LevelRule levelRule)
    {
        var powerLevel = levelRule.PowerLevel;
        var template = new Template
        {
            Name = levelRule.Name,
            PowerLevel = powerLevel,
            Resource = Rules.Resources.Default,
            TileMap = Rules.TileMaps.Default,
            Lane = Rules.Lanes.Default,
            PowerCurveNames = new List<string> { "Default" },
            ObjectiveNames = new List<string>{ "Default"},
            Width = 9,
            Height = 5,
            Army = Rules.Army.Default,
            Ground = "Forest",
            Background = Rules.LevelBackgrounds.Default,
            MusicPlaylist = new []{"Stage Ambience", "Stage Music"}
            
        };

        return template;
    }

    /// <summary>
    /// One budget amount per power-curve block for a single budget type; TotalBudget is their sum,
    /// or 0 when no list is set.
    /// </summary>
    private class Budget
    {
        public Budget(BudgetType type)
        {
            Type = type;
        }

        public BudgetType Type { get; private set; }

        public List<int> Budgets { get; set; }

        public int TotalBudget
        {
            get{
                if(Budgets == null)
                {
                    return 0;
                }
                var total = 0;
                foreach(var budget in Budgets)
                {
                    total += budget;
                }
                return total;
            }
        }
    }

    /// <summary>
    /// Interpolates per-block budgets linearly between the curve entries just below and just above
    /// the power level. For example, entries at levels 10 and 20 with a block budget of 100 and 200
    /// give level 15 a factor of 0.5 and a budget of 150. When both entries are the same, the
    /// factor is 0 and the values are copied. If no entry exists, both budget lists stay empty but
    /// the block timing is still stored.
    /// </summary>
    private static void ComputeBudget(
        int powerLevel,
        PowerCurveRule powerCurve,
        Template template)
    {
        if (powerCurve == null)
        {
            Log.ErrorNullRef("CreateLevel", "powerCurve");
            return;
        }

        PowerLevelBudgetRule lowPowerCurve;
        PowerLevelBudgetRule highPowerCurve;

        FindClosestPowerCurveEntries(powerLevel, powerCurve, out lowPowerCurve, out highPowerCurve);

        var normalBudgets = new List<int>();
        var specialBudgets = new List<int>();

        if (lowPowerCurve != null && highPowerCurve != null)
        {
            var invFactor = highPowerCurve.PowerLevel != lowPowerCurve.PowerLevel
                                ? ((float)powerLevel - (float)lowPowerCurve.PowerLevel)/
                                  ((float)highPowerCurve.PowerLevel - (float)lowPowerCurve.PowerLevel)
                                : 0;
       

            // The loop runs over the lower entry's list length and indexes the higher entry's list
            // with the same index, so both entries need at least that many blocks.
            for (var i = 0; i < lowPowerCurve.Budgets[BudgetType.Normal].Count; i++)
            {
                var normalBudget = Mathf.RoundToInt(
                    lowPowerCurve.Budgets[BudgetType.Normal][i] * (1 - invFactor) + highPowerCurve.Budgets[BudgetType.Normal][i] * invFactor);
                normalBudgets.Add(normalBudget);
            }

            for (var i = 0; i < lowPowerCurve.Budgets[BudgetType.Special].Count; i++)
            {
                var specialBudget = Mathf.RoundToInt(
                    lowPowerCurve.Budgets[BudgetType.Special][i]*(1 - invFactor) + highPowerCurve.Budgets[BudgetType.Special][i]*invFactor);
                specialBudgets.Add(specialBudget);
            }
        }
        else
        {
            Log.Error("CreateLevel", ErrorCode.Rules,
                "PowerCurve for power level " + powerLevel + " not found.");
        }


        // Block timing comes straight from the chosen curve and is not interpolated by power
        // level.
        template.Waves = powerCurve.Waves;
        template.Breaks = powerCurve.Breaks;
        template.Durations = powerCurve.Durations;
        template.Budgets[BudgetType.Normal] = new Budget(BudgetType.Normal){Budgets = normalBudgets};
        template.Budgets[BudgetType.Special] = new Budget(BudgetType.Special) { Budgets = specialBudgets };
    }

    /// <summary>
    /// Finds the entry with the highest power level not above powerLevel, and the one with the
    /// lowest not below it. For example, entries at 5, 10 and 20 with level 12 give 10 and 20. An
    /// exact match becomes both. When only one side exists, for example level 25, that entry is
    /// used for both, so the interpolation copies it.
    /// </summary>
    private static void FindClosestPowerCurveEntries(int powerLevel, PowerCurveRule powerCurves,
        out PowerLevelBudgetRule lowPowerCurve,
        out PowerLevelBudgetRule highPowerCurve)
    {
        // Starting low at -1 means an entry with a negative power level is never chosen as the
        // lower entry.
        var lowPowerLevel = -1;
        var highPowerLevel = int.MaxValue;
        lowPowerCurve = null;
        highPowerCurve = null;
        if (powerCurves.PowerLevelBudgets == null)
        {
            Log.ErrorNullRef("CreateLevel", "powerCurves.PowerLevelBudgets");
            return;
        }
        foreach (var other in powerCurves.PowerLevelBudgets)
        {
            if ((other.PowerLevel > lowPowerLevel) && (other.PowerLevel <= powerLevel))
            {
                lowPowerLevel = other.PowerLevel;
                lowPowerCurve = other;
            }

            if ((other.PowerLevel < highPowerLevel) && (other.PowerLevel >= powerLevel))
            {
                highPowerLevel = other.PowerLevel;
                highPowerCurve = other;
            }
        }

        if(lowPowerCurve == null && highPowerCurve != null)
        {
            lowPowerCurve = highPowerCurve;
        }
        if(lowPowerCurve != null && highPowerCurve == null)
        {
            highPowerCurve = lowPowerCurve;
        }

        if( lowPowerCurve == null){
            Log.Error("CreateLevel", ErrorCode.Rules, "No power curves found");
        }
    }

    private void OnRulesChanged()
    {
    }

    /// <summary>
    /// Starts from the first entry and moves to a later one only if its power level is higher than
    /// the current pick and not above powerLevel. For example, entries at 1, 5 and 10 with level 7
    /// give 5. If the first entry is already above powerLevel, it stays the result as a fallback.
    /// </summary>
    private static T FindByPowerLevel<T>(IList<T> rules, int powerLevel)
        where T : class, IPowerLevelFilter
    {
        if (rules == null || rules.Count == 0)
        {
            Log.ErrorNullRef("CreateLevel", "rules");
            return null;
        }

        var result = rules[0];

        for (var i = 1; i < rules.Count; i++)
        {
            var other = rules[i];
            if ((other.PowerLevel > result.PowerLevel) && (other.PowerLevel <= powerLevel))
            {
                result = other;
            }
        }

        return result as T;
    }

}
