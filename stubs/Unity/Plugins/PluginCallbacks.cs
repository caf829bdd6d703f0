// Part of the plug-in stand-ins (not Unity API): delivers an SDK callback on a later frame on the game
// thread, as the native plug-ins do. A hidden PluginCallbackRunner drains the queue in Update; when it
// is destroyed (EngineLoop.Reset), the waiting callbacks go with it.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    internal static class PluginCallbacks
    {
        static readonly List<KeyValuePair<int, Action>> queue = new List<KeyValuePair<int, Action>>();
        static PluginCallbackRunner runner;

        public static void NextFrame(Action callback)
        {
            if (runner == null)
            {
                var go = new GameObject("PluginCallbacks");
                Object.DontDestroyOnLoad(go);
                runner = go.AddComponent<PluginCallbackRunner>();
            }
            queue.Add(new KeyValuePair<int, Action>(Time.frameCount, callback));
        }

        // Runs the callbacks queued before this frame.
        internal static void Drain()
        {
            var due = queue.Where(c => c.Key < Time.frameCount).ToList();
            queue.RemoveAll(due.Contains);
            foreach (var callback in due)
                callback.Value();
        }

        internal static void Clear()
        {
            queue.Clear();
        }
    }
}
