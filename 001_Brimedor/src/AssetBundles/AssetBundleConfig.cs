/*
 * Describes one asset bundle entry: its relative path, its bundle version and the client version
 * it was built for. Initialise fills in and checks the fields. The two computed properties report
 * whether Unity's cache already holds this version and whether the running client matches the
 * stored client version.
 */
using Newtonsoft.Json;

using UnityEngine;

namespace AssetBundles
{
    public class AssetBundleConfig
    {
        public string Path;
        public int Version;
        public string Client;

        public AssetBundleConfig()
        { }

        public void Initialise(string relativePath, int version, string clientVersion)
        {
            this.Path = relativePath;
            this.Version = version;
            this.Client = AssetBundleUtility.ClampVersionString(clientVersion);

            // Invalid values are only logged, not rejected, so the config keeps them as given.
            Log.ErrorIf("AssetBundle", string.IsNullOrEmpty(this.Path), ErrorCode.Argument, "Instantiated AssetBundleConfig with empty/null 'Path' value!");
            Log.ErrorIf("AssetBundle", this.Version < 0, ErrorCode.Range, "Instantiated AssetBundleConfig with negative 'Version' value!");
            Log.ErrorIf("AssetBundle", string.IsNullOrEmpty(this.Client), ErrorCode.Argument, "Instantiated AssetBundleConfig with empty/null 'Client' value!");            
        }

        /// <summary>
        /// JsonIgnore keeps this computed value out of the serialized JSON. The URL is the absolute
        /// remote path for the current platform, and its build folder follows play mode. The same
        /// entry therefore checks the Live URL while playing and the Dev URL otherwise.
        /// </summary>
        [JsonIgnore]
        public bool IsCached
        {
            get
            {
                var url = AssetBundlePaths.GetPlatformSpecificResourceUrl(AssetBundleUtility.GetPlatformName(), this.Path, PathType.AbsoluteRemote);
                bool cached = Caching.IsVersionCached(url, this.Version);
                return cached;
            }
        }

        [JsonIgnore]
        public bool IsClientCompatible
        {
            get
            {
                return AssetBundleUtility.IsBuildVersionEqual(AssetBundleService.GetClientVersion(true), this.Client);
            }
        }

        public override string ToString()
        {
            return string.Format("AssetBundle: Path '{0}', Version '{1}', Client '{2}'", this.Path, this.Version, this.Client);
        }
    }
}
