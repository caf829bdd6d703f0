using UnityEngine;

/// <summary>
/// Asks the player for a review by opening the game's page in the store.
/// </summary>
public class ReviewService : Singleton<ReviewService>
{
    public void AskForReview()
    {
        Application.OpenURL("market://details?id=" + Application.identifier);
    }
}
