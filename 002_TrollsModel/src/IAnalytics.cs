/*
 * Lets an implementing type expose an integer id used for analytics.
 */
namespace TrollsModel
{
		public interface IAnalytics
		{
				int AnalyticsId { get; }
		}
}
