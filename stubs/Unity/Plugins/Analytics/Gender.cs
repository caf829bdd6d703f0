// Stand-in for UnityEngine.Analytics.Gender (Unity Analytics).
namespace UnityEngine.Analytics
{
    public enum Gender
    {
        Male,
        Female,
        Unknown
    }
}
