// Stand-in for UnityEngine.Application (Unity engine): an Android player whose data folder is 001_Brimedor/Assets.
// Settings: BRIMEDOR_ROOT (repo root), BRIMEDOR_DATA (persistentDataPath), BRIMEDOR_VERSION (version), BRIMEDOR_IDENTIFIER (identifier).
using System;
using System.IO;

namespace UnityEngine
{
    public static class Application
    {
        static string s_Root;
        static string s_PersistentDataPath;

        // The folder holding 001_Brimedor, found upwards from the program's folder.
        static string Root
        {
            get
            {
                if (s_Root != null) return s_Root;
                var root = Environment.GetEnvironmentVariable("BRIMEDOR_ROOT");
                if (string.IsNullOrEmpty(root))
                {
                    for (var dir = new DirectoryInfo(AppContext.BaseDirectory); dir != null; dir = dir.Parent)
                        if (Directory.Exists(Path.Combine(dir.FullName, "001_Brimedor"))) { root = dir.FullName; break; }
                    if (root == null) root = Directory.GetCurrentDirectory();
                }
                return s_Root = Path.GetFullPath(root);
            }
        }

        public static string dataPath { get { return Path.Combine(Root, "001_Brimedor", "Assets"); } }
        public static string streamingAssetsPath { get { return Path.Combine(dataPath, "StreamingAssets"); } }

        public static string persistentDataPath
        {
            get
            {
                if (s_PersistentDataPath == null)
                {
                    var path = Environment.GetEnvironmentVariable("BRIMEDOR_DATA");
                    s_PersistentDataPath = Path.GetFullPath(string.IsNullOrEmpty(path) ? Path.Combine(Root, ".persistent") : path);
                }
                Directory.CreateDirectory(s_PersistentDataPath);
                return s_PersistentDataPath;
            }
        }

        public static string absoluteURL { get { return ""; } }
        public static string version { get { return Environment.GetEnvironmentVariable("BRIMEDOR_VERSION") ?? "1.0"; } }
        public static string identifier { get { return Environment.GetEnvironmentVariable("BRIMEDOR_IDENTIFIER") ?? "com.brimedor.game"; } }
        public static RuntimePlatform platform { get { return RuntimePlatform.Android; } }
        public static bool isEditor { get { return false; } }
        public static bool isPlaying { get { return true; } }
        public static bool isMobilePlatform { get { return true; } }
        public static bool isConsolePlatform { get { return false; } }
        public static bool isWebPlayer { get { return false; } }

        /// <summary>
        /// Only logs the URL; Unity hands it to the device to open.
        /// </summary>
        public static void OpenURL(string url) { Debug.Log("OpenURL: " + url); }

        public static void Quit()
        {
            Debug.Log("Application.Quit");
            // Unlike Unity's, this does not stop the program; it only logs and sets
            // EngineLoop.QuitRequested.
            EngineLoop.QuitRequested = true;
        }
    }
}
