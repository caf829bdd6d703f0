namespace Brimedor.CSV {
	/// <summary>
	/// The rule sheets that are exported from spreadsheets.
	/// </summary>
	public enum SpreadsheetType {
		PowerCurveRules,
		TrollUnitRules,
		VikingUnitRules,
		BuffRules,
		AchievementRules,
		UpgradeRules
	}
}
