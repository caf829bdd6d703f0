/*
 * Holds spreadsheet key constants and resolves a SpreadsheetType to one of them through
 * TryGetFromType.
 */
using UnityEngine;

namespace Brimedor.CSV {
  public class CSVKeys {
    /// <summary>
    /// Returns true only for the four types in the switch; any other value returns false and leaves
    /// googleKey as string.Empty, so callers should check the result before using the key.
    /// </summary>
    public static bool TryGetFromType(SpreadsheetType type, out string googleKey) {
      googleKey = string.Empty;

      switch (type) {

        case SpreadsheetType.PowerCurveRules: googleKey = PowerCurveRules; return true;

        case SpreadsheetType.TrollUnitRules: googleKey = TrollUnitRukes; return true;

        case SpreadsheetType.VikingUnitRules: googleKey = VikingUnitRules; return true;

        case SpreadsheetType.BuffRules: googleKey = BuffRules; return true;

        default: return false;
      }
    }

    public const string PowerCurveRules = "";
    public const string TrollUnitRukes = "";
    public const string VikingUnitRules = "";
    public const string BuffRules = "";
    public const string AchievementRules = "";
    public const string UpgradeRules = "";
  }
}
