// Stand-in for UnityEngine.SceneManagement.SceneManager (Unity engine). Scenes are not written: loading a scene by
// name makes an empty scene of that name (on the next frame). Single mode first unloads the other scenes' objects
// (DontDestroyOnLoad ones stay); Additive keeps them. Build indexes map to EngineLoop.BuildScenes.
using System;
using System.Collections.Generic;
using System.IO;

namespace UnityEngine.SceneManagement
{
    public static class SceneManager
    {
        internal sealed class SceneInfo
        {
            public int Handle;
            public string Name;
            public string Path;
        }

        internal const int DontDestroyOnLoadHandle = -1;
        static readonly List<SceneInfo> s_Scenes = new List<SceneInfo>();
        static int s_NextHandle;
        static int s_Active;

        public static event Action<Scene, LoadSceneMode> sceneLoaded;

        internal static SceneInfo Info(int handle) { return s_Scenes.Find(s => s.Handle == handle); }

        // The player starts with one untitled scene, as an unsaved editor scene would be.
        static void EnsureScene()
        {
            if (s_Scenes.Count == 0) s_Active = Add("Untitled").Handle;
        }

        static SceneInfo Add(string name)
        {
            var index = EngineLoop.BuildScenes.FindIndex(p => p == name || Path.GetFileNameWithoutExtension(p) == name);
            var info = new SceneInfo
            {
                Handle = ++s_NextHandle,
                Name = Path.GetFileNameWithoutExtension(name),
                Path = index >= 0 ? EngineLoop.BuildScenes[index] : name
            };
            s_Scenes.Add(info);
            return info;
        }

        public static Scene GetActiveScene() { EnsureScene(); return new Scene(s_Active); }

        public static Scene GetSceneByPath(string scenePath)
        {
            // Unity matches the asset path only; here a scene whose file name matches also counts.
            var info = s_Scenes.Find(s => s.Path == scenePath || s.Name == Path.GetFileNameWithoutExtension(scenePath));
            return new Scene(info != null ? info.Handle : 0);
        }

        public static AsyncOperation LoadSceneAsync(string sceneName) { return LoadSceneAsync(sceneName, LoadSceneMode.Single); }

        public static void LoadScene(int sceneBuildIndex)
        {
            if (sceneBuildIndex < 0 || sceneBuildIndex >= EngineLoop.BuildScenes.Count)
                Debug.LogError("Scene with build index " + sceneBuildIndex + " couldn't be loaded because it has not been added to the build settings.");
            else
                LoadSceneAsync(EngineLoop.BuildScenes[sceneBuildIndex], LoadSceneMode.Single);
        }

        /// <summary>
        /// Any name loads here, as an empty scene; Unity logs an error and returns null for a scene
        /// not in the build settings.
        /// </summary>
        public static AsyncOperation LoadSceneAsync(string sceneName, LoadSceneMode mode)
        {
            return new AsyncOperation(() =>
            {
                EnsureScene();
                if (mode == LoadSceneMode.Single)
                    foreach (var s in s_Scenes.ToArray()) Unload(s);
                var info = Add(sceneName);
                var scene = new Scene(info.Handle);
                if (mode == LoadSceneMode.Single || s_Scenes.Count == 1) s_Active = info.Handle;
                Debug.Log("Scene loaded: " + info.Name + " (" + mode + ")");
                sceneLoaded?.Invoke(scene, mode);
            });
        }

        static void Unload(SceneInfo info)
        {
            var scene = new Scene(info.Handle);
            foreach (var go in scene.GetRootGameObjects()) EngineLoop.DestroyNow(go);
            s_Scenes.Remove(info);
        }

        internal static void Reset()
        {
            s_Scenes.Clear();
            s_Active = 0;
        }
    }
}
