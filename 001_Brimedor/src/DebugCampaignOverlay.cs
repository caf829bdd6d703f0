/*
 * Shows the coming-soon object only for a non-null chapter rule flagged ComingSoon; a null rule
 * hides it.
 */
using JetBrains.Annotations;
using TrollsModel.Rules;
using UnityEngine;
using UnityEngine.UI;

public class DebugCampaignOverlay : Singleton<DebugCampaignOverlay>
{
    [SerializeField] private GameObject comingSoon;

    public GameObject ComingSoon
    {
        get { return comingSoon; }
        set { comingSoon = value; }
    }

    public void UpdateChapter(CampaignChapterRule chapterRule)
    {
        ComingSoon.SetActive((chapterRule != null) && chapterRule.ComingSoon);
    }
}
