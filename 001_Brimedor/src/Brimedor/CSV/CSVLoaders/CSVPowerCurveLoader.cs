/*
 * Builds a PowerCurveRule from a multi-table CSV and stores it in Rules.PowerCurves under the
 * CSV's name. UpdatePowerCurvesFromCSV first reads the duration, break and wave lists from the
 * outer table. It then walks the headers of the NormalEnemyWeights, SpecialEnemyCount,
 * VikingLevels, Normal and Special tables. Each header past the leading columns is treated as a
 * power level number and handed to a small builder method. A column that fails is logged and
 * skipped, so the rule is still stored with the columns that succeeded.
 */
using System;
using System.Collections.Generic;
using Brimedor.CSV.CSVLoaders;
using UnityEngine;
using TrollsModel.Rules;

namespace Brimedor.CSV.CSVLoaders {
	public class CSVPowerCurveLoader : CSVGenericLoader {
		public CSVPowerCurveLoader() : base() {}

		protected override CSVLoadEventArgs OnCSVExportLoad(ICSVTable table, string name) {
			return new CSVLoadEventArgs(CSVLoadEventArgs.LoadState.Failed, name);
		}

		/// <summary>
		/// Both budgets take every value of the column named after the power level, e.g. column "5"
		/// in Normal and in Special.
		/// </summary>
		private PowerLevelBudgetRule GetPowerLevelBudget(int powerLevel, ICSVTable normal, ICSVTable special) {
			PowerLevelBudgetRule powerLevelBudgetRule = new PowerLevelBudgetRule();
			powerLevelBudgetRule.Budgets = new Dictionary<BudgetType, List<int>>();
			powerLevelBudgetRule.Budgets.Add(BudgetType.Normal, normal.Values<int>(powerLevel.ToString()));
			powerLevelBudgetRule.Budgets.Add(BudgetType.Special, special.Values<int>(powerLevel.ToString()));
			powerLevelBudgetRule.PowerLevel = powerLevel;

			return powerLevelBudgetRule;
		}

		/// <summary>
		/// The count is the first row of the column named after the power level.
		/// </summary>
		private EnemyDistributionRule GetEnemyDistRule(int powerLevel, ICSVTable table) {
			return new EnemyDistributionRule() {
				PowerLevel = powerLevel,
				Count = table.Value<int>(powerLevel.ToString(), 0)
			};
		}

		/// <summary>
		/// Rows are found by searching the Power Level column for Normal and Boss. Both values are
		/// then read from the column named after the power level.
		/// </summary>
		private EnemyPowerLevelRule GetEnemyPowerLevelRule(int powerLevel, ICSVTable table) {
			var l = powerLevel.ToString();
			return new EnemyPowerLevelRule() {
				PowerLevel = powerLevel,
				EnemyPowerLevel = table.Value<int>(l, table.IndexOfValue<string>("Power Level", "Normal")),
				BossPowerLevel = table.Value<int>(l, table.IndexOfValue<string>("Power Level", "Boss"))
			};
		}

		/// <summary>
		/// Enemy names come from the enemyNamesKey column and each weight from the same row of the
		/// power-level column, so the two columns must line up. A non-numeric header makes
		/// Int32.Parse throw FormatException, and a repeated enemy name makes Dictionary.Add throw.
		/// Both land in the caller's catch.
		/// </summary>
		private EnemyWeightRule GetEnemyWeightRule(string weightPowerLevel, string enemyNamesKey, ICSVTable weights) {
			EnemyWeightRule enemyWeightRule = new EnemyWeightRule();
			enemyWeightRule.EnemyWeights = new Dictionary<string, int>();
			enemyWeightRule.PowerLevel = Int32.Parse(weightPowerLevel);

			List<string> enemyNames = weights.Values<string>(enemyNamesKey);
			for(int i = 0; i < enemyNames.Count; ++i) {
				enemyWeightRule.EnemyWeights.Add(enemyNames[i], weights.Value<int>(weightPowerLevel, i));
			}
			return enemyWeightRule;
		}

		private bool UpdatePowerCurvesFromCSV(ICSVTable csv, string name)
		{
			RuleDictionary<UnitRule> unitRules = Rules.Units;
			if(unitRules == null) {
				Log.Error("CSV", ErrorCode.MODEL_RULES_WRONG_FORMAT, "Game Rules are null. Cancelling csv import...");
				return false;
			}

			PowerCurveRule powerCurveRule = new PowerCurveRule();
			powerCurveRule.Name = csv.Name;

		    /*************************************
             * Normal
            *************************************/

			powerCurveRule.Durations = csv.Values<int>("Normal.Duration");
			powerCurveRule.Breaks = csv.Values<int>("Normal.Break");
			powerCurveRule.Waves = csv.Values<bool>("Normal.Wave");

			powerCurveRule.NormalEnemyWeights = new List<EnemyWeightRule>();
			powerCurveRule.SpecialEnemyCounts = new List<EnemyDistributionRule>();
			powerCurveRule.PowerLevelBudgets = new List<PowerLevelBudgetRule>();
			powerCurveRule.EnemiesForPowerLevels = new List<EnemyPowerLevelRule>();

			ICSVTable eWeightsNormalTab = csv.Table("NormalEnemyWeights");
			ICSVTable specialTable = csv.Table("SpecialEnemyCount");
			ICSVTable enemyLevelTable = csv.Table("VikingLevels");
			ICSVTable normalTable = csv.Table("Normal");
			ICSVTable specialTable2 = csv.Table("Special");

			string[] weightHeaders = eWeightsNormalTab.Keys();
			// Header 0 supplies the enemy names, so power levels start at index 1.
			for(int i = 1; i < weightHeaders.Length; ++i) {
				try {
					EnemyWeightRule enemyWeight = this.GetEnemyWeightRule(weightHeaders[i], weightHeaders[0], eWeightsNormalTab);
                    powerCurveRule.NormalEnemyWeights.Add(enemyWeight);
				} catch(Exception e) {
					Log.Error("CSV", ErrorCode.MODEL_RULES_WRONG_FORMAT, "Failed to get enemy weight rule at: " + weightHeaders[i] + " in table: " + eWeightsNormalTab.Name + " in csv: " + csv.Name + " Exception was... \n" + e.Message + "\n\n" + e.StackTrace);
				}
			}

			string[] numEnemyHeaders = specialTable.Keys();
			// Header 0 is skipped, and every later header must parse as an integer.
			for(int i = 1; i < numEnemyHeaders.Length; ++i) {
				try {
					int pow = Int32.Parse(numEnemyHeaders[i]);
					powerCurveRule.SpecialEnemyCounts.Add(this.GetEnemyDistRule(pow, specialTable));
				} catch(Exception e) {
					Log.Error("CSV", ErrorCode.MODEL_RULES_WRONG_FORMAT, "Failed to get special enemy weight rule at: " + numEnemyHeaders[i] + " in table: " + specialTable.Name + " in csv: " + csv.Name + " Exception was... \n" + e.Message + "\n\n" + e.StackTrace);
				}
			}

			string[] vikingHeaders = enemyLevelTable.Keys();
			for(int i = 1; i < vikingHeaders.Length; ++i) {
				try {
					int pow = Int32.Parse(vikingHeaders[i]);
					powerCurveRule.EnemiesForPowerLevels.Add(this.GetEnemyPowerLevelRule(pow, enemyLevelTable));
				} catch(Exception e) {
					Log.Error("CSV", ErrorCode.MODEL_RULES_WRONG_FORMAT, "Failed to get enemy power level rule at: " + vikingHeaders[i] + " in table: " + enemyLevelTable.Name + " in csv: " + csv.Name + " Exception was... \n" + e.Message + "\n\n" + e.StackTrace);
				}
			}

			string[] power = normalTable.Keys();
			// The first three headers of Normal are skipped. Each later header must parse as an
			// integer and is also read from Special.
			for(int i = 3; i < power.Length; ++i) {
				try {
					int pow = Int32.Parse(power[i]);
					powerCurveRule.PowerLevelBudgets.Add(this.GetPowerLevelBudget(pow, normalTable, specialTable2));
				} catch(Exception e) {
					Log.Error("CSV", ErrorCode.MODEL_RULES_WRONG_FORMAT, "Failed to get power level budget at: " + power[i] + " in table: " + normalTable.Name + " in csv: " + csv.Name + " Exception was... \n" + e.Message + "\n\n" + e.StackTrace);
				}
			}

			// Replaces any curve already stored under this name. The method returns true even if
			// every column failed.
			Rules.PowerCurves.AddOrUpdate(powerCurveRule.Name, powerCurveRule);

			return true;
		}

	}
}
