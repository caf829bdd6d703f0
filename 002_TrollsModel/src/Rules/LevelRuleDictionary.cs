namespace TrollsModel.Rules
{
	/// <summary>
	/// The level table, keyed by level name.
	/// </summary>
	public class LevelRuleDictionary : RuleDictionary<LevelRule> {
	}
}
