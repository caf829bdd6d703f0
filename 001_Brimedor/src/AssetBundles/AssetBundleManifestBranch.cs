/*
 * Gives a bundle branch a name and maps string keys to the AssetBundleConfig entries in that
 * branch.
 */
using System.Collections.Generic;

using Newtonsoft.Json;

namespace AssetBundles
{
    [System.Serializable]
    public class AssetBundleManifestBranch
    {
        public string Name;
        public Dictionary<string, AssetBundleConfig> BundleConfigs;
        
        public AssetBundleManifestBranch()
        { }        
    }
}
