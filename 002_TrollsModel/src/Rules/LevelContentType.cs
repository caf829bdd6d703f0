/*
 * Classifies a level's content: normal, special match, boss match or tutorial.
 */
namespace TrollsModel.Rules
{
		public enum LevelContentType
		{
				Normal,
				SpecialMatch,
				BossMatch,
				Tutorial,
		}
}
