/*
 * Holds asset bundle build options in a ScriptableObject asset and loads it once from Resources.
 * Load caches the first non-null result in a static field. A missing asset returns null and is
 * looked up again on the next call.
 */
using UnityEngine;

namespace AssetBundles
{
    public class AssetBundleBuildSetup : ScriptableObject
    {
        private const string BuildSetupResource = "AssetBundles/AssetBundleBuildSetup";

        [SerializeField]
        public string TargetBranchName;

        [SerializeField]
        public bool AutomaticBranching;

        [SerializeField]
        public bool LocalBundleData;

        [SerializeField]
        public bool LiveServerBundleData;

        [SerializeField]
        public bool NeverGoingToGiveUp;

        /// <summary>
        /// Unity calls Reset when the asset is reset in the editor. It restores the default branch,
        /// turns local bundle data and automatic branching on, and turns live server data off.
        /// </summary>
        public void Reset()
        {
            this.TargetBranchName = AssetBundlePaths.DefaultBranchName;
            this.LocalBundleData = true;
            this.AutomaticBranching = true;
            this.NeverGoingToGiveUp = true;
            this.LiveServerBundleData = false;
        }

        static AssetBundleBuildSetup _cache;

        /// <summary>
        /// The cast throws if the asset at this Resources path is of another type.
        /// </summary>
        public static AssetBundleBuildSetup Load()
        { 
            if(_cache == null)
            {
                _cache = (AssetBundleBuildSetup)Resources.Load(BuildSetupResource);
            }
            return _cache;
        }
    }
}
