/*
 * Models the bundle manifest deserialised from JSON: the client version it targets, named branches
 * that each hold bundle configs keyed by name, and per-platform checksums. BundleConfigs resolves
 * the active branch on every read through AssetBundleService.GetCurrentBranchName. It falls back
 * to the default branch name and then to the first branch. LoadRemote only starts the download;
 * the parsed manifest comes back through the callback the service passes in.
 */
using System;
using System.Collections.Generic;
using Newtonsoft.Json;
using UnityEngine;

namespace AssetBundles
{
    [Serializable]
    public class CustomAssetBundleManifest
    {

        public string Client;
        public List<AssetBundleManifestBranch> BundleBranches;
        public Dictionary<string, AssetBundlePlatformChecksum> Checksums;

        [JsonIgnore]
        public Dictionary<string,AssetBundleConfig> BundleConfigs //must be a reference, not a copy
        {
            get {
				var branchName = AssetBundleService.GetCurrentBranchName(this);
				            if (string.IsNullOrEmpty(branchName))
				            {
				                Log.Error("AssetBundle", ErrorCode.AssetBundleError, "Could not get current branch name");
				                branchName = AssetBundlePaths.DefaultBranchName;
				            }
				            return GetNamedBranchOrDefault(branchName).BundleConfigs;
			}
        }
        /// <summary>
        /// Linear search by exact, case-sensitive name. With createIfNull, a missing branch is
        /// appended with an empty config dictionary and returned; otherwise null is returned after
        /// logging. BundleBranches must be non-null, because the empty check only logs before the
        /// loop reads it.
        /// </summary>
        public AssetBundleManifestBranch GetNamedBranch(string name, bool createIfNull = false)
        {
            Log.ErrorIf("AssetBundle", BundleBranches.IsNullOrEmpty(), ErrorCode.AssetBundleError, "There are no asset bundle branches");
            for (int i = 0; i < BundleBranches.Count; i++)
            {
                if(BundleBranches[i].Name == name)
                {
                    return BundleBranches[i];
                }
            }

            if (createIfNull)
            {
                var newBranch = new AssetBundleManifestBranch();
                BundleBranches.Add(newBranch);
                newBranch.BundleConfigs =  new Dictionary<string, AssetBundleConfig>();
                newBranch.Name = name;
                return newBranch;
            }
            else
            {
                Log.Error("AssetBundle", ErrorCode.AssetBundleError, "No asset bundle branch called '" + name + "' exists in the manifest file.");
            }
            return null;
        }

        /// <summary>
        /// Falls back to the first branch when the name is not found, so the list must hold at
        /// least one branch.
        /// </summary>
        public AssetBundleManifestBranch GetNamedBranchOrDefault(string name)
        {
            var branch = GetNamedBranch(name);
            if(branch != null)
            {
                return branch;
            }
            return BundleBranches[0];
        }

        /// <summary>
        /// A negative index is treated as 0, and an index past the end returns the first branch;
        /// both cases are logged.
        /// </summary>
        public AssetBundleManifestBranch GetBranchAtIndex(int abBranchIndex)
        {

            Log.ErrorIf("AssetBundle", BundleBranches.IsNullOrEmpty(), ErrorCode.AssetBundleError, "There are no Asset Bundle Branches defined in the asset bundle manifest");

            if (abBranchIndex < 0)
            {
                Log.Error("AssetBundle", ErrorCode.AssetBundleLoadFailure, "Tried to find branch at index -1... Defaulted to 0 - A branch");

                abBranchIndex = 0;
            }

            AssetBundleManifestBranch branch;
            if (BundleBranches.TryGetItemAtIndex(abBranchIndex, out branch))
                    return branch;

            Log.Error("AssetBundle", ErrorCode.AssetBundleError, "No AB branch exists at index: " + abBranchIndex);

            return BundleBranches[0];
        }

        /// <summary>
        /// True for a branch with no configs; false as soon as one config is not cached.
        /// </summary>
        public bool AreLatestBundlesCached()
        {
            Log.ErrorIf("AssetBundle", BundleConfigs == null, ErrorCode.AssetBundleError, "Asset bundle configs are null");

            foreach (var key in BundleConfigs.Keys)
            {                
                if (!BundleConfigs[key].IsCached)
                {
                    return false;
                }
            }

            return true;

        }

        /// <summary>
        /// Returns false only when no URL can be built. True means the request has started, and the
        /// result arrives through manifestDownloadedCallback in the client's coroutine.
        /// </summary>
        public static bool LoadRemote(AzureWebServiceClient client, Action<bool, byte[]> manifestDownloadedCallback)
        {
            var url = AssetBundlePaths.GetResourceUrl(AssetBundlePaths.BundleManifestName, PathType.RelativeRemote);
            if(string.IsNullOrEmpty(url))
            {
                Log.Error("AssetBundle", ErrorCode.AssetBundleError, "Could get remote manifest, address was null");
                return false;
            }
            client.StartCoroutine(client.Get(url, AzureWebServiceClient.ContentType.JSON, manifestDownloadedCallback));
            return true;
        }
    }
}
