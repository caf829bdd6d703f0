/*
 * Tells whether a buff condition needs a buff present or absent.
 */
namespace TrollsModel.Rules
{
		public enum BuffConditionType
		{
				HasBuff,
				NotHasBuff,
		}
}
