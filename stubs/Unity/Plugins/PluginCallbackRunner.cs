// Part of the plug-in stand-ins (not Unity API): the hidden behaviour that runs PluginCallbacks each frame.
namespace UnityEngine
{
    internal class PluginCallbackRunner : MonoBehaviour
    {
        private void Update()
        {
            PluginCallbacks.Drain();
        }

        private void OnDestroy()
        {
            PluginCallbacks.Clear();
        }
    }
}
