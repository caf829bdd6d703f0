/*
 * Lists objective types; Default is the only, zero-valued member.
 */
namespace TrollsModel.Rules
{
		public enum ObjectiveType
		{
				Default,
		}
}
