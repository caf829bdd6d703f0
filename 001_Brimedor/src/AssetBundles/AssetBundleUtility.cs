/*
 * Static helpers that map the running platform to the folder name used in bundle URLs, and that
 * parse and compare dotted client version strings. Every comparison first cuts both strings to
 * major.minor with ClampVersionString and then compares them as System.Version values. Patch
 * numbers therefore never affect a result, and parse failures are logged and read as false.
 */
using System;
using Debug = UnityEngine.Debug;
using UnityEngine;

namespace AssetBundles
{
    public class AssetBundleUtility
    {
        public const string BundlesOutputPath = "AssetBundles";

        public static string GetPlatformName()
        {
            RuntimePlatform buildTarget = Application.platform;
            return GetPlatformForAssetBundles(buildTarget);
        }

        public static string GetPlatformName(RuntimePlatform buildTarget)
        {
            return GetPlatformForAssetBundles(buildTarget);
        }

        /// <summary>
        /// Unlisted platforms, the editor players included, map to null.
        /// </summary>
        private static string GetPlatformForAssetBundles(RuntimePlatform platform)
        {
            switch (platform)
            {
                case RuntimePlatform.Android:
                    return "Android";
                case RuntimePlatform.IPhonePlayer:
                    return "iOS";
                case RuntimePlatform.WebGLPlayer:
                    return "WebGL";
                case RuntimePlatform.WindowsPlayer:
                    return "Windows";
                case RuntimePlatform.OSXPlayer:
                    return "OSX";
                default:
                    return null;
            }
        }

        /// <summary>
        /// Takes the text before the first dot, so "12.4.1" gives 12. A string without a dot throws
        /// FormatException, and a non-numeric part such as "a.1" makes int.Parse throw.
        /// </summary>
        public static int GetMajorVersion(string versionStr)
        {
            if (string.IsNullOrEmpty(versionStr))
            {
                throw new System.FormatException("Could not get Major Version Int from version string. Value was null");
            }

            if (!versionStr.Contains("."))
            {
                throw new System.FormatException("Could not get Major Version Int from version string. Invalid version: " + versionStr);
            }

            string major = versionStr.Substring(0, versionStr.IndexOf("."));
            return int.Parse(major);
        }

        /// <summary>
        /// Takes the second dot-separated part, so "12.4.1" gives 4. "12." yields an empty part,
        /// which int.Parse rejects with FormatException.
        /// </summary>
        public static int GetMinorVersion(string versionStr)
        {
            if (string.IsNullOrEmpty(versionStr))
            {
                throw new System.FormatException("Could not get Minor Version Int from version string. Value was null");
            }

            if (!versionStr.Contains("."))
            {
                throw new System.FormatException("Could not get Minor Version Int from version string. Invalid version: " + versionStr);
            }

            string minor = versionStr.Split('.')[1];
            return int.Parse(minor);
        }

        public static string ClampVersionString(string versionStr)
        {
            if (string.IsNullOrEmpty(versionStr))
            {
                Log.Error("AssetBundleUtility", ErrorCode.AssetBundleError, "Could not clamp version string. Value was null");
                return versionStr;
            }

            var split = versionStr.Split('.');

            if (split.Length > 2)
            {

                var newVer = versionStr.Substring(0, split[0].Length + 1 + split[1].Length);
                return newVer;
            }

            return versionStr;
        }

        /// <summary>
        /// System.Version needs at least two parts, so a value like "5" throws inside the try, and
        /// the method logs and returns false. Both sides are clamped first, so "1.2.9" equals
        /// "1.2".
        /// </summary>
        public static bool IsBuildVersionEqual(string versionStr, string otherVersionStr)
        {
            try
            {
                var ver1 = new System.Version(ClampVersionString(versionStr));
                var ver2 = new System.Version(ClampVersionString(otherVersionStr));

                return ver1 == ver2;
            }
            catch (System.Exception e)
            {
                Log.Error("AssetBundleUtility", ErrorCode.VersionParseFailure, string.Format("Failed to parse major+minor versions: {0}, {1} \n", versionStr, otherVersionStr) + e.Message);
                return false;
            }
        }

        /// <summary>
        /// Compares numbers, not text, so "1.10" is ahead of "1.9". Unparseable input returns
        /// false, so a false result does not prove the versions are equal or behind.
        /// </summary>
        public static bool IsBuildVersionAhead(string versionStr, string otherVersionStr)
        {
            try
            {
                var ver1 = new System.Version(ClampVersionString(versionStr));
                var ver2 = new System.Version(ClampVersionString(otherVersionStr));

                return ver1 > ver2;
            }
            catch (System.Exception e)
            {
                Log.Error("AssetBundleUtility", ErrorCode.VersionParseFailure, string.Format("Failed to parse major+minor versions: {0}, {1} \n", versionStr, otherVersionStr) + e.Message);
                return false;
            }
        }

        /// <summary>
        /// Mirror of IsBuildVersionAhead: "1.9.5" is behind "1.10" because 9 &lt; 10 after
        /// clamping.
        /// </summary>
        public static bool IsBuildVersionBehind(string versionStr, string otherVersionStr)
        {
            try
            {
                var ver1 = new System.Version(ClampVersionString(versionStr));
                var ver2 = new System.Version(ClampVersionString(otherVersionStr));

                return ver1 < ver2;
            }
            catch (System.Exception e)
            {
                Log.Error("AssetBundleUtility", ErrorCode.VersionParseFailure, string.Format("Failed to parse major+minor versions: {0}, {1} \n", versionStr, otherVersionStr) + e.Message);
                return false;
            }
        }
    }
}
