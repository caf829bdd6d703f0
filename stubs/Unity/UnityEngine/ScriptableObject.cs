// Stand-in for UnityEngine.ScriptableObject (Unity engine): a data asset; Awake and OnEnable run when it is made or loaded.
using System;

namespace UnityEngine
{
    public class ScriptableObject : Object
    {
        public static ScriptableObject CreateInstance(Type type)
        {
            var so = (ScriptableObject)Activator.CreateInstance(type, true);
            so.Enable();
            return so;
        }

        public static T CreateInstance<T>() where T : ScriptableObject { return (T)CreateInstance(typeof(T)); }

        internal void Enable()
        {
            EngineLoop.s_ScriptableObjects.Add(this);
            Messages.Invoke(this, "Awake", null, false, false);
            Messages.Invoke(this, "OnEnable", null, false, false);
        }
    }
}
