// Stand-in for UnityEngine.SystemInfo (Unity engine): the stand-in phone can vibrate.
namespace UnityEngine
{
    public static class SystemInfo
    {
        public static bool supportsVibration { get { return true; } }
    }
}
