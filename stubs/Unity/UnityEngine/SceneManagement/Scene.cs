// Stand-in for UnityEngine.SceneManagement.Scene (Unity engine): a handle to a loaded (empty) scene.
using System.Collections.Generic;

namespace UnityEngine.SceneManagement
{
    public struct Scene
    {
        readonly int m_Handle;

        internal Scene(int handle) { m_Handle = handle; }

        public int handle { get { return m_Handle; } }
        public string name { get { var info = SceneManager.Info(m_Handle); return info != null ? info.Name : null; } }
        public string path { get { var info = SceneManager.Info(m_Handle); return info != null ? info.Path : null; } }
        public bool isLoaded { get { return SceneManager.Info(m_Handle) != null; } }

        /// <summary>
        /// An unloaded or unknown scene gives an empty array here, whereas Unity throws an
        /// ArgumentException.
        /// </summary>
        public GameObject[] GetRootGameObjects()
        {
            var handle = m_Handle;
            var roots = new List<GameObject>();
            foreach (var go in EngineLoop.s_GameObjects)
                if (go.transform.parent == null && go.m_Scene == handle) roots.Add(go);
            return roots.ToArray();
        }

        public static bool operator ==(Scene a, Scene b) { return a.m_Handle == b.m_Handle; }
        public static bool operator !=(Scene a, Scene b) { return a.m_Handle != b.m_Handle; }
        public override bool Equals(object other) { return other is Scene s && s.m_Handle == m_Handle; }
        public override int GetHashCode() { return m_Handle; }
    }
}
