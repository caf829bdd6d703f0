/*
 * Extends level loading so that a table whose name parses to LevelType.CampaignRule also yields a
 * CampaignRule that groups its levels into chapters. UpdateLevelRulesFromCSV sends such tables to
 * UpdateCampaignAndLevelRulesFromCSV. That method reuses the inherited SetupLevelRule and
 * LinkLevels, groups the levels by the Chapter column, and writes the levels and the campaign into
 * the shared Rules store together.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Brimedor.CSV.CSVLoaders;
using UnityEngine;
using TrollsModel;
using TrollsModel.Rules;

namespace Brimedor.CSV.CSVLoaders {
	public class CSVCampaignRuleLoader : CSVLevelRuleLoader {

		const int MAX_ZERO_PREFIX = 3;

		public CSVCampaignRuleLoader() : base() {}

		protected override CSVLoadEventArgs OnCSVExportLoad(ICSVTable table, string name) {
			return new CSVLoadEventArgs(CSVLoadEventArgs.LoadState.Failed, name);

		}

		/// <summary>
		/// Only the first table key is examined. Any other level type falls back to the base
		/// method, which repeats these null and empty checks before loading plain levels.
		/// </summary>
		protected override bool UpdateLevelRulesFromCSV(ICSVTable csv, string name)
		{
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

			LevelType type = (LevelType)CSVUtilities.TryParseEnum(typeof(LevelType), data.Name);
			switch(type) {
				case LevelType.CampaignRule:
				return this.UpdateCampaignAndLevelRulesFromCSV(csv, name, data);
			}

			return base.UpdateLevelRulesFromCSV(csv, name);
		}

		/// <summary>
		/// Order matters here. HasSetupCampaignRule stamps each level's SubGroupName before
		/// anything is stored, and nothing reaches Rules unless LinkLevels succeeds, so a linking
		/// failure leaves both level and campaign rules untouched. A negative chapter throws
		/// FormatException out of this method.
		/// </summary>
		protected bool UpdateCampaignAndLevelRulesFromCSV(ICSVTable csv, string name, ICSVTable campaignData) {

			int numLevels = campaignData.ValueCount("Levels");
			List<LevelRule> levelRules = new List<LevelRule>();


			SetupLevelRule(csv, campaignData, levelRules, numLevels);

			CampaignRule campaignRule;
			bool hasCampaignRule = this.HasSetupCampaignRule(csv, campaignData, levelRules, numLevels, out campaignRule);

			if(LinkLevels(csv, campaignData, levelRules, numLevels)) {

				for(int i = 0; i < numLevels; ++i) {
					Rules.Levels.AddOrUpdate(levelRules[i].Name, levelRules[i]);
				}
			    // Skipped when there are no levels, because HasSetupCampaignRule then returns
			    // false.
			    if (hasCampaignRule) Rules.Campaigns.AddOrUpdate(campaignRule.Name, campaignRule);
				return true;
			}

			return false;
		}

		/// <summary>
		/// Each chapter's settings come from the row of the first level that uses its ID. For
		/// example, chapters 1,1,2 over rows 0-2 read chapter 1 from row 0 and chapter 2 from row
		/// 2. The LevelNames lists of both the campaign and each chapter keep row order.
		/// </summary>
		private bool HasSetupCampaignRule(ICSVTable csvTable, ICSVTable campaignTable, List<LevelRule> levelRules, int numLevels, out CampaignRule campaignRule) {
			campaignRule = new CampaignRule();
			campaignRule.Name = csvTable.Name;
			campaignRule.SortOrder = csvTable.Value<int>("Order", 0);
			campaignRule.LevelNames = new List<string>();
			campaignRule.Chapters = new List<CampaignChapterRule>();
			if(levelRules.Count == 0) return false;

			campaignRule.Chapters.Add(new CampaignChapterRule());
			Dictionary<int, CampaignChapterRule> chapterRules = new Dictionary<int, CampaignChapterRule>();
			for(int i = 0; i < numLevels; ++i) {
				LevelRule level = levelRules[i];
				campaignRule.LevelNames.Add(level.Name);

				int chapterID = campaignTable.Value<int>("Chapter", i);
				if(chapterID < 0) throw new FormatException("Chapter cannot be negative in campaign: " + campaignRule.Name + " was: " + chapterID);
				if(!chapterRules.ContainsKey(chapterID))
					GetNewCampaignChapter(chapterID, chapterRules, campaignTable, campaignRule.Name, i);

				CampaignChapterRule chapter = chapterRules[chapterID];
				level.SubGroupName = chapter.Name;
				chapterRules[chapterID].LevelNames.Add(level.Name);
			}

			// Replaces the chapter list with one entry per distinct chapter ID.
			campaignRule.Chapters = chapterRules.Values.ToList();

			return true;
		}

		/// <summary>
		/// The name is campaignName_chapterID, e.g. Hills_2. A null entry in RequiresBuilding
		/// resets the building to empty and its level to 0. An empty ChapterPrefab falls back to
		/// the chapter name.
		/// </summary>
		private void GetNewCampaignChapter(int chapterID, Dictionary<int, CampaignChapterRule> chapterRules, ICSVTable campaignTable, string campaignName, int level)
		{
			CampaignChapterRule chapter = new CampaignChapterRule();
			chapter.Index = chapterID;
			chapter.LevelNames = new List<string>();
			chapter.Name = this.CreateSubGroupName(campaignTable, campaignName, chapterID).ToString();
			chapter.NameLocalizationKey = LocalizationUtil.CreateNamedRuleString(chapter);
			chapter.CampaignName = campaignName;
			chapter.RequiresBuilding = campaignTable.Value<string>("RequiresBuilding", level);
			chapter.RequiresBuildingLevel = campaignTable.Value<int>("RequiresLevel", level);
			if(CSVTable.IsNullEntry(chapter.RequiresBuilding)) {
				chapter.RequiresBuilding = string.Empty;
				chapter.RequiresBuildingLevel = 0;
			}
			chapter.Background = campaignTable.Value<string>("ChapterPrefab", level);
			chapter.ComingSoon = campaignTable.Value<bool>("ComingSoon", level);

			chapterRules.Add(chapterID, chapter);

			if(string.IsNullOrEmpty(chapterRules[chapterID].Background))
				chapterRules[chapterID].Background = chapterRules[chapterID].Name;
		}

	}
}
