/*
 * Turns one CSV of level data into LevelRule entries in the shared Rules store.
 * UpdateLevelRulesFromCSV reads the first table and builds one rule per Levels value with
 * SetupLevelRule. It then resolves UnlocksLevels numbers into level names with LinkLevels, and
 * stores the rules only if linking succeeds. Each stage is protected virtual, so a subclass such
 * as the campaign loader can reuse or replace it.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using Brimedor.CSV.CSVLoaders;
using UnityEngine;
using TrollsModel.Rules;

namespace Brimedor.CSV.CSVLoaders {
	public class CSVLevelRuleLoader : CSVGenericLoader {

		const int MAX_ZERO_PREFIX = 3;

		public CSVLevelRuleLoader() : base() {}

		protected override CSVLoadEventArgs OnCSVExportLoad(ICSVTable table, string name) {
			return new CSVLoadEventArgs(CSVLoadEventArgs.LoadState.Failed, name);

		}

		/// <summary>
		/// The number of levels is the count of values in the Levels column, and that index
		/// addresses the same row in every other column.
		/// </summary>
		protected virtual bool UpdateLevelRulesFromCSV(ICSVTable csv, string name) {
			if(Rules.Levels == null) {
				Log.Error("CSV", ErrorCode.MODEL_RULES_WRONG_FORMAT, "Level Rules are null. Cancelling csv import...");
				return false;
			}

			string[] tableKeys = csv.TableKeys();
			if(tableKeys.Length == 0) {
				Log.Error("CSV", ErrorCode.MODEL_CSV_RESOURCE_MISSING, "There were no tables in the csv entry: " + name);
				return false;
			}

			string csvName = tableKeys[0];
			ICSVTable data = csv.Table(csvName);

			int numLevels = data.ValueCount("Levels");
			List<LevelRule> levelRules = new List<LevelRule>();


			SetupLevelRule(csv, data, levelRules, numLevels);

			if(LinkLevels(csv, data, levelRules, numLevels)) {

				for(int i = 0; i < numLevels; ++i) {
					Rules.Levels.AddOrUpdate(levelRules[i].Name, levelRules[i]);
				}

				return true;
			}
			return false;
		}

		/* 
		*  Protected
		*/

		protected virtual bool TryGetEnemies(int levelIndex, ICSVTable table, out List<EnemyWeightRule> specialEnemyWeights) {
			// Each listed enemy gets weight 1 in a single EnemyWeightRule. A name listed twice
			// makes Dictionary.Add throw ArgumentException. Returns false for an empty or NULL
			// list.
			specialEnemyWeights = new List<EnemyWeightRule>();
			bool returnsTrue = false;

			List<string> enemies = GetCleanStrArray("Enemies", table, levelIndex);

			if(enemies.Count > 0) {
				EnemyWeightRule wRule = new EnemyWeightRule();
				specialEnemyWeights.Add(wRule);
				wRule.EnemyWeights = new Dictionary<string, int>();

				foreach(string enemy in enemies) {
					wRule.EnemyWeights.Add(enemy, 1);
					returnsTrue = true;
				}
			}
			return returnsTrue;
		}

		/// <summary>
		/// Only enemies or power curves make this return true. A TileMap on its own is set on the
		/// override, but SetupLevelRule then does not attach that override.
		/// </summary>
		protected virtual bool HasSetupTemplateOverride(LevelRule level, int levelIndex, ICSVTable table, out LevelTemplateRule templateOverride) {
			bool returnsTrue = false;
			templateOverride = new LevelTemplateRule();
			templateOverride.Name = "Override";


			List<EnemyWeightRule> enemyWeightRules;
			if(TryGetEnemies(levelIndex, table, out enemyWeightRules)) {
				templateOverride.SpecialEnemyWeights = enemyWeightRules;
				returnsTrue = true;
			}

			List<string> powerCurves = GetCleanStrArray("PowerCurves", table, levelIndex);

			if(powerCurves.Count > 0) {
				templateOverride.PowerCurves = powerCurves;
				returnsTrue = true;
			}

			string tileMap = table.Value<string>("TileMap", levelIndex);
			if(!String.IsNullOrEmpty(tileMap) && tileMap != "NULL") {
				templateOverride.TileMap = tileMap;
			}

			return returnsTrue;
		}

		/// <summary>
		/// The level type comes from the table name, so every row gets the same type, and the group
		/// name is the outer CSV's name. NextLevels starts empty and is filled later by LinkLevels.
		/// </summary>
		protected virtual void SetupLevelRule(ICSVTable csv, ICSVTable table, List<LevelRule> levels, int csvTableLength) {
			for(int i = 0; i < csvTableLength; i++) {
				LevelRule level = new LevelRule();
				levels.Add(level);

				level.Name = table.Value<string>("Name", i);
				level.Type = (LevelType)CSVUtilities.TryParseEnum(typeof(LevelType), table.Name);
				level.AlwaysUnlocked = table.Value<bool>("AlwaysUnlocked", i);
				level.PowerLevel = table.Value<int>("PowerLevel", i);
				level.Templates = GetCleanStrArray("Templates", table, i);

				level.GroupName = csv.Name;
				level.ContentType = table.Value<LevelContentType>("Type", i);
				level.AnalyticsId = table.Value<int>("AnalyticsId", i);

				level.Tutorial = table.Value<bool>("Tutorial", i);

				UnityEngine.Debug.Log(level.Name + " - " + RestTools.ToJson(level));

				level.NextLevels = new List<string>();

				LevelTemplateRule templateOverride = new LevelTemplateRule();
				if(this.HasSetupTemplateOverride(level, i, table, out templateOverride)) {
					level.TemplateOverride = templateOverride;
				}
			}
		}

		/// <summary>
		/// UnlocksLevels holds 1-based level numbers, so 3 maps to levels[2]. Values of 1 or less,
		/// or above the level count, are skipped. A missing column or a parse exception logs an
		/// error and returns false, and levels linked before that keep their NextLevels.
		/// </summary>
		protected virtual bool LinkLevels(ICSVTable csv, ICSVTable table, List<LevelRule> levels, int csvTableLength) {
			for(int i = 0; i < csvTableLength; i++) {
				LevelRule level = levels[i];

				List<string> nextLevels = new List<string>();

				if(!table.Contains("UnlocksLevels")) {
					Log.Error("CSV", ErrorCode.MODEL_RULES_WRONG_FORMAT, "CSV does not contain 'UnlocksLevels' column");
					return false;
				}

				try {
					List<int> levelIndices = table.Values<int>("UnlocksLevels", i);

					foreach(var index in levelIndices) {
						int l = index - 1;
						if(l >= 1 && l < levels.Count) {
							nextLevels.Add(levels[l].Name);
						}
					}
				} catch(Exception e) {
					Log.Error("CSV", ErrorCode.MODEL_RULES_WRONG_FORMAT, "Could not link levels together in Levels table: '" + table.Name + "', CSV: '" + csv.Name + "'. Level references malformed at level: " + (i + 1) +"\n\n" + e.Message + "\n\n" + e.StackTrace);
					return false;
				}

				level.NextLevels = nextLevels;
			}
			return true;
		}

		/// <summary>
		/// Produces groupName_chapter, e.g. Forest_2.
		/// </summary>
		protected virtual StringBuilder CreateSubGroupName(ICSVTable group, string groupName, int chapter) {

			StringBuilder sb = new StringBuilder(groupName);
			sb.Append("_");
			sb.Append(chapter);
			return sb;
		}

		/// <summary>
		/// The chapter comes from the Chapter column at that row, and the level number is 1-based.
		/// For example, chapter 2, row 0 of group Forest gives Forest_2_1. A negative chapter or
		/// row throws FormatException.
		/// </summary>
		protected virtual string CreateLevelName(ICSVTable table, string groupName, int level) {
			int chapter = table.Value<int>("Chapter", level);
			if(chapter < 0)
				throw new FormatException("Subgroup Index cannot be negative in group: " + groupName + " was: " + chapter);

			StringBuilder sb = this.CreateSubGroupName(table, groupName, chapter);
			sb.Append("_");

			if(level < 0)
				throw new FormatException("Level index cannot be negative in group: " + groupName + " was: " + level);
			sb.Append(level + 1);
			return sb.ToString();
		}

		/// <summary>
		/// Only the first value is checked. A leading NULL empties the whole list, so a cell
		/// holding NULL reads as no entries.
		/// </summary>
		private List<string> GetCleanStrArray(string id, ICSVTable table, int atIndex) {
			List<string> retVal = table.Values<string>(id, atIndex);
			if(retVal.Count > 0) {
				if(retVal[0] == "NULL") {
					retVal.Clear();
				}
			}
			return retVal;
		}
	}
}
