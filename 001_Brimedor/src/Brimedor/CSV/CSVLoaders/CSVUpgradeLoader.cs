/*
 * Builds an UpgradeRule from a CSV with Data, Requires and Tutorial tables and stores it in
 * Rules.Upgrades under the CSV's name. UpdateUpgradeRules requires a Levels column and reads the
 * optional rule-wide settings. GetLevelRules adds one UpgradeLevelRule per Levels value.
 */
using System.Collections.Generic;
using System;
using TrollsModel.Rules;

namespace Brimedor.CSV.CSVLoaders {
	public class CSVUpgradeLoader : CSVGenericLoader {

		public CSVUpgradeLoader() : base() {}

		protected override CSVLoadEventArgs OnCSVExportLoad(ICSVTable table, string name) {
			return new CSVLoadEventArgs(CSVLoadEventArgs.LoadState.Failed, name);
		}

		private bool UpdateUpgradeRules(ICSVTable csv, string name) {
			if(Rules.Upgrades == null) {
				Log.Error("CSV", ErrorCode.MODEL_RULES_WRONG_FORMAT, "Upgrades Rules are null. Cancelling csv import...");
				return false;
			}

			UpgradeRule rule = new UpgradeRule();
			rule.Levels = new List<UpgradeLevelRule>();
			rule.Name = csv.Name;

			ICSVTable data = csv.Table("Data");
			ICSVTable requires = csv.Table("Requires");
			ICSVTable tutorial = csv.Table("Tutorial");

			if(data.Contains("Levels")) {
				GetLevelRules(rule, data, requires, tutorial, "Levels");
			} else {
				Log.Error("CSV", ErrorCode.MODEL_RULES_WRONG_FORMAT, "No 'Levels' column to create upgrade rule per level");
				return false;
			}

			// Rule-wide settings come from row 0 of the outer table and are read only when their
			// column exists. Absent ones keep the defaults of a new UpgradeRule.
			if(csv.Contains("AutoLevel")) {
				rule.AutoLevel = csv.Value<bool>("AutoLevel", 0);
			}

			if(csv.Contains("StartingLevel")) {
				rule.StartingLevel = csv.Value<int>("StartingLevel", 0);
			}

			if(csv.Contains("Type")) {
				rule.Type = (UpgradeType)csv.ValuesAs("Type", typeof(UpgradeType));
			}

			if(csv.Contains("Entity")) {
				rule.UpgradedEntityName = csv.Value<string>("Entity", 0);
			}

			if(csv.Contains("ComingSoon")) {
				rule.ComingSoon = csv.Value<bool>("ComingSoon", 0);
			}

			// Replaces any upgrade already stored under this name.
			Rules.Upgrades.AddOrUpdate(csv.Name, rule);

			return true;
		}

		/// <summary>
		/// The level count equals the number of values in the scale column, and row i of each table
		/// describes level i. A missing column leaves that field at its default for every level.
		/// </summary>
		private void GetLevelRules(UpgradeRule rule, ICSVTable data, ICSVTable requires, ICSVTable tutorial, string scale) {
			int maxLevels = data.ValueCount(scale);

			for(int i = 0; i < maxLevels; ++i) {
				UpgradeLevelRule level = new UpgradeLevelRule();

				if(data.Contains("GoldCost"))
					level.GoldCost = data.Value<int>("GoldCost", i);
				if(data.Contains("Seconds"))
					level.UpgradeTime = data.Value<int>("Seconds", i);
				if(data.Contains("GemCost"))
					level.GemCost = data.Value<int>("GemCost", i);
				if(requires.Contains("Upgrade"))
					level.RequiresUpgrade = requires.Value<string>("Upgrade", i);
				if(requires.Contains("Level"))
					level.RequiresLevel = requires.Value<int>("Level", i);
				if(tutorial.Contains("SpeedUp"))
					level.FreeSpeedup = tutorial.Value<bool>("SpeedUp", i);

				rule.Levels.Add(level);
			}
		}
	}
}
