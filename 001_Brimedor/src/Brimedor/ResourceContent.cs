namespace Brimedor
{
    /// <summary>
    /// Shows the reward of an achievement's next level.
    /// </summary>
    [System.Serializable]
    public class ResourceContent : CurrencyContent
    {
        public void Update(Achievements.Achievement achievement)
        {
            UpdateLayout(Achievements.AchievementCurrency(achievement));
        }
    }
}
