/*
 * Builds local and remote addresses for asset bundle files from fixed folder, platform and branch
 * names. Each public method first picks a build folder. It then joins the containing folder, the
 * build folder, an optional platform folder and the filename, through GetLocalPath with the OS
 * directory separator or GetRemotePath with forward slashes. The absolute remote form puts the
 * folder URL from AzureWebServiceClient in front.
 */
using System.IO;

using UnityEngine;

namespace AssetBundles
{
    public class AssetBundlePaths
    {
        /// <summary>
        /// The four slots are base folder, context folder, separator and filename, joined with
        /// nothing in between.
        /// </summary>
        private static readonly string AddressFormat = "{0}{1}{2}{3}";
        public static readonly string ContainingFolder = "AssetBundles";
        public static readonly string BundleManifestName = "AssetBundleManifest";
        public static readonly string ChecksumDataFilename = "Checksums";

        public static readonly string DefaultBranchName = "Main";
        public static readonly string Android = "Android";
        public static readonly string IOS = "iOS";
        public static readonly string Windows = "Windows";
        public static readonly string Mac = "OSX";
        public static readonly string WebPlayer = "WebPlayer";
        public static readonly string WebGL = "WebGL";

        public static readonly string DevBuildFolder = "Dev";
        public static readonly string LiveBuildFolder = "Live";

        public static readonly string[] BundleNames = new string[]
		{
			"rules",
			"localization"
        };

        public static readonly string[] PlatformNames = {
            Android, IOS, WebGL, WebPlayer, Windows, Mac
        };

        public static readonly string[] ActivePlatformNames = {
            Android, IOS, Windows, Mac
        };

        public const string MenuItemPath = "Brimedor/AssetBundles/";

        /// <summary>
        /// Gives Dev outside play mode and Live while playing. Every method that does not force a
        /// folder uses this one.
        /// </summary>
        public static string BuildFolder
        {
            get
            {   
                if(Application.isPlaying == false)
                {
                    return DevBuildFolder;
                }
                return LiveBuildFolder;
            }
        }

        /// <summary>
        /// Example in play mode: platform Android and filename rules with RelativeRemote give
        /// AssetBundles/Live/Android/rules.
        /// </summary>
        public static string GetPlatformSpecificResourceUrl(string platform, string filename = null, PathType pathType = PathType.RelativeRemote)
        {
            return GetPlatformSpecificResourceUrl(platform, false, filename, pathType);
        }

        /// <summary>
        /// isLive can only force Live. False keeps BuildFolder, which is still Live while playing.
        /// A null filename formats as an empty string and leaves a trailing separator, as in
        /// AssetBundles/Dev/Android/. Any PathType other than the three handled here returns an
        /// empty string.
        /// </summary>
        public static string GetPlatformSpecificResourceUrl(string platform, bool isLive, string filename = null, PathType pathType = PathType.RelativeRemote)
        {
            Log.ErrorIf("AssetBundle", string.IsNullOrEmpty(platform), ErrorCode.Argument, "Platform string is null/empty!");
            string buildFolder = BuildFolder;
            if(isLive)
            {
                buildFolder = LiveBuildFolder;
            }

            string platformBundleAddress = string.Empty;
            if(pathType == PathType.Local)
            {
                // Local paths use the OS separator throughout, e.g. AssetBundles\Dev\Android\rules
                // on Windows.
                platformBundleAddress = GetLocalPath(ContainingFolder + Path.DirectorySeparatorChar, buildFolder + Path.DirectorySeparatorChar + platform, filename);
            }
            else if(pathType == PathType.AbsoluteRemote)
            {
                platformBundleAddress = GetRemotePath(AzureWebServiceClient.GetAzureResourceFolderUrl() , ContainingFolder + "/" + buildFolder + "/" + platform, filename);
            }
            else if(pathType == PathType.RelativeRemote)
            {
                platformBundleAddress = GetRemotePath(ContainingFolder + "/", buildFolder + "/" + platform, filename);
            }
                        
            return platformBundleAddress;
        }

        /// <summary>
        /// Works like the platform method but with no platform folder, e.g.
        /// AssetBundles/Live/Checksums while playing.
        /// </summary>
        public static string GetResourceUrl(string filename, PathType pathType = PathType.RelativeRemote)
        {
            Log.ErrorIf("AssetBundle", string.IsNullOrEmpty(filename), ErrorCode.Argument, "Filename string is null/empty!");
            string buildFolder = BuildFolder;

            string resourceAddress = string.Empty;
            if (pathType == PathType.Local)
            {
                resourceAddress = GetLocalPath(ContainingFolder + Path.DirectorySeparatorChar, buildFolder, filename);
            }
            else if (pathType == PathType.AbsoluteRemote)
            {
                resourceAddress = GetRemotePath(AzureWebServiceClient.GetAzureResourceFolderUrl(), ContainingFolder + "/" + buildFolder, filename);
            }
            else if (pathType == PathType.RelativeRemote)
            {
                resourceAddress = GetRemotePath(ContainingFolder + "/", buildFolder, filename);
            }

            return resourceAddress;
        }

        /// <summary>
        /// Here the folder ignores play mode: true always gives Live and false always gives Dev, so
        /// either folder can be addressed in any mode.
        /// </summary>
        public static string GetResourceUrl(string filename, bool forceLiveOrDev, PathType pathType = PathType.RelativeRemote)
        {
            Log.ErrorIf("AssetBundle", string.IsNullOrEmpty(filename), ErrorCode.Argument, "Filename string is null/empty!");

            string forcedBuildFolder = string.Empty;
            if(forceLiveOrDev)
            {
                forcedBuildFolder = LiveBuildFolder;
            }
            else
            {
                forcedBuildFolder = DevBuildFolder;            
            }            

            string resourceAddress = string.Empty;
            if (pathType == PathType.Local)
            {
                resourceAddress = GetLocalPath(ContainingFolder + Path.DirectorySeparatorChar, forcedBuildFolder, filename);
            }
            else if (pathType == PathType.AbsoluteRemote)
            {
                resourceAddress = GetRemotePath(AzureWebServiceClient.GetAzureResourceFolderUrl(), ContainingFolder + "/" + forcedBuildFolder, filename);
            }
            else if (pathType == PathType.RelativeRemote)
            {
                resourceAddress = GetRemotePath(ContainingFolder + "/", forcedBuildFolder, filename);
            }

            return resourceAddress;
        }

        /// <summary>
        /// Forward slashes are used on every OS. The base folder must already end with its own
        /// separator, because the format inserts nothing before the context.
        /// </summary>
        private static string GetRemotePath(string folderAddress, string context,  string relativeFilepath)
        {
            return string.Format(AddressFormat, folderAddress, context, "/", relativeFilepath);
        }

        private static string GetLocalPath(string folderAddress, string context, string relativeFilepath)        
        {
            return string.Format(AddressFormat, folderAddress, context, Path.DirectorySeparatorChar, relativeFilepath);
        }         
    }
}
