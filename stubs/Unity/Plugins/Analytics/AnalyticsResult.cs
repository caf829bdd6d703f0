// Stand-in for UnityEngine.Analytics.AnalyticsResult (Unity Analytics).
namespace UnityEngine.Analytics
{
    public enum AnalyticsResult
    {
        Ok,
        InvalidData
    }
}
