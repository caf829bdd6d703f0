/*
 * Campaign is zero, so an unset LevelType reads Campaign, not None.
 */
namespace TrollsModel.Rules
{
		public enum LevelType
		{
				Campaign,
				None,
				Multiplayer,
				Tutorial,
				CampaignRule = Campaign,
		}
}
