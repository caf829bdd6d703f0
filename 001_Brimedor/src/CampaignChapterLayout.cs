using UnityEngine;

/// <summary>
/// The map of one campaign chapter: its background (this object), the path its level buttons sit
/// along and the parent of those buttons.
/// </summary>
public class CampaignChapterLayout : BehaviourExt
{
    [SerializeField]
    private RageSpline path;

    [SerializeField]
    private Transform buttons;

    public RageSpline Path { get { return path; } }

    public Transform Buttons { get { return buttons; } }

    public void SetActive(bool active)
    {
        GameObject.SetActive(active);
    }
}
