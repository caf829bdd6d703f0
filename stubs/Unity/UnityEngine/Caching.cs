// Stand-in for UnityEngine.Caching (Unity engine): downloaded asset bundles kept under
// Application.persistentDataPath/AssetBundleCache, one file per URL and version.
using System;
using System.IO;
using System.Security.Cryptography;
using System.Text;

namespace UnityEngine
{
    public static class Caching
    {
        public static bool ready { get { return true; } }

        public static bool IsVersionCached(string url, int version) { return File.Exists(FileFor(url, version)); }

        internal static string FileFor(string url, int version)
        {
            var hash = Convert.ToHexString(SHA1.HashData(Encoding.UTF8.GetBytes(url)));
            return Path.Combine(Application.persistentDataPath, "AssetBundleCache", hash + "_" + version);
        }
    }
}
