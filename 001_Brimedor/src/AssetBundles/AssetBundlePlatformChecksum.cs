/*
 * Serializable record of one platform's name and its uint checksums, keyed by bundle name string.
 */
using UnityEngine;
using System.Collections.Generic;
using System;

namespace AssetBundles
{
    [System.Serializable]
    public class AssetBundlePlatformChecksum
    {
        public string PlatformName;

        public Dictionary<string, uint> BundleChecksums;

        public AssetBundlePlatformChecksum()
        {
        }
    }
}
