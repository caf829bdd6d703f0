// Stand-in for UnityEngine.Handheld (Unity engine): the host has no motor, so a vibration is logged.
namespace UnityEngine
{
    public static class Handheld
    {
        public static void Vibrate()
        {
            Debug.Log("Handheld.Vibrate");
        }
    }
}
