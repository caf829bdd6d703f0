/*
 * Shows the background layout for a campaign chapter and rebuilds its level buttons. UpdateChapter
 * hides every chapter layout and activates the one whose GameObject name equals the rule's
 * Background, or else the first one. UpdateButtons then clears the controller's buttons, creates
 * one button per level rule and starts a coroutine that places them along the layout's path.
 */
using System;
using System.Collections.Generic;
using Brimedor.Campaign;
using TrollsModel;
using TrollsModel.Rules;
using UnityEngine;
using System.Linq;


public class CampaignSettings : BehaviourExt
{
    [SerializeField] List<CampaignChapterLayout> chapters;

    [NonSerialized] CampaignRule campaignRule;

    public List<CampaignChapterLayout> Chapters
    {
        get { return chapters; }
        set { chapters = value; }
    }

    public CampaignRule CampaignRule
    {
        get { return campaignRule; }
        set { campaignRule = value; }
    }

    public void UpdateChapter(CampaignChapterRule chapterRule)
    {

        for (int i = 0; i < Chapters.Count; i++)
        {
            var c = Chapters[i];
            c.SetActive(false); // Added to prevent double background spawning.

        }
        var chapterLayout = Chapters.FindFirstOrDefault(layout => layout.name == chapterRule.Background);
        if (chapterLayout == null)
        {
            // Requires at least one chapter, because First throws on an empty list.
            chapterLayout = Chapters.First();
        }
        chapterLayout.SetActive(true);

        UpdateButtons(chapterRule, chapterLayout);
    }

    void UpdateButtons(CampaignChapterRule chapterRule, CampaignChapterLayout chapterLayout)
    {
        Singleton<CampaignController>.Instance.RemoveButtons();

        var levelRules = Levels.GetCampaignLevelRules(chapterRule);

        var levels = Levels.AllLevels(levelRules);
        var path = chapterLayout.Path;
        // The old buttons are already removed by this point, so a chapter without a path shows no
        // buttons.
        if (path == null)
        {
            Log.ErrorNullRef("Campaign", "Spline in chapter " + chapterRule.Name);
            return;
        }

        // Counts levelRules but indexes levels, so levels must hold at least as many entries.
        for (var i = 0; i < levelRules.Count; i++)
        {
            var level = levels[i];
            Singleton<CampaignController>.Instance.CreateButton(level, chapterLayout.Buttons);
        }
        StartCoroutine(Singleton<CampaignController>.Instance.UpdateButtonPositions(levels, path));

    }



}
