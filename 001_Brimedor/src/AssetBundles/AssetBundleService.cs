/*
 * Downloads the remote bundle manifest and individual asset bundles through a singleton service,
 * and reports each result through the OnManifestRequestResponse and OnBundleRequestResponse
 * events. LoadManifest subscribes a callback and starts the request. OnManifestDownloaded parses
 * the reply into CachedManifest, which LoadCachedBundle and the branch lookups then read.
 * LoadBundle subscribes a callback and calls LoadBundleInternal, which counts attempts per bundle
 * path and starts the DownloadAndCacheBundle coroutine; that coroutine waits, downloads through
 * Unity's cache and hands the bundle to subscribers. Static helpers cover checksum upload and
 * download, client-version checks against the manifest, and per-platform streaming-asset paths.
 */
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System;
using System.Diagnostics;
using Debug = UnityEngine.Debug;
using UnityEngine;

namespace AssetBundles
{
    public class AssetBundleService : ServiceSingleton<AssetBundleService>
    {
        /// <summary>
        /// With a value of 2, LoadBundleInternal allows attempts 1 to 3 for one path; the fourth
        /// call for that path sees DownloadAttempts 3 &gt; 2 and reports ClientError instead of
        /// downloading.
        /// </summary>
        public const int MaxRetries = 2;
        /// <summary>
        /// Compared against CurrentTimeSpent, which grows by each frame's Time.deltaTime while a
        /// download runs, so it is measured in seconds.
        /// </summary>
        public const float TimeOutLimit = 1000;
        private const string BuildSetupResource = "AssetBundles/AssetBundleBuildSetup";

        [SerializeField]
        private AzureWebServiceClient webClient;
        /// <summary>
        /// Unity's overloaded null check also treats a destroyed component as null, so a destroyed
        /// client is replaced on the next read by a new GameObject carrying a fresh component.
        /// </summary>
        public AzureWebServiceClient WebClient
        {  
            get
            {
                if (webClient == null)
                {
                    var serviceObject = new GameObject();
                    serviceObject.name = "AzureWebServiceClient";
                    webClient = serviceObject.AddComponent<AzureWebServiceClient>();
                }
                return webClient;
            }
        }

        public bool IsInitialised { get; private set; }
        /// <summary>
        /// Seconds spent on the current download, set back to zero each time an attempt starts.
        /// </summary>
        public float CurrentTimeSpent { get; private set; }
        /// <summary>
        /// Sum of every delay passed for the current path since LoadBundleInternal last saw a new
        /// path; each download of that path waits this long first.
        /// </summary>
        public float DelayForNextAttempt { get; private set; }
        public int DownloadAttempts { get; private set; }
        public string LastBundlePath { get; private set; }

        public CustomAssetBundleManifest CachedManifest { get; private set; }

        /// <summary>
        /// Subscribers stay attached after being invoked, so each later manifest response also
        /// reaches them.
        /// </summary>
        public Action<bool, CustomAssetBundleManifest> OnManifestRequestResponse;
        /// <summary>
        /// Shared by all bundle requests: every subscriber receives every bundle result, along with
        /// the config that tells which bundle the result concerns.
        /// </summary>
        public Action<AssetBundleResponseState, AssetBundle, AssetBundleConfig> OnBundleRequestResponse;

        /// <summary>
        /// Filled on the first successful Resources.Load; while it is still null, each
        /// GetLocalBuildSetup call tries the load again.
        /// </summary>
        private static AssetBundleBuildSetup _bundleBuildSetup;

        /// <summary>
        /// Fills webClient from a client component on the same GameObject, if one exists.
        /// </summary>
        [Conditional("UNITY_EDITOR")]
        public void Reset()
        {
            webClient = GetComponent<AzureWebServiceClient>();
        }

        /// <summary>
        /// Retries are not started inside this class; a caller retries by calling LoadBundle again
        /// with the same config, usually with a delay, and this method counts that call against
        /// MaxRetries.
        /// </summary>
        void LoadBundleInternal(AssetBundleConfig config, float delay = 0)
        {
            // A new path starts a fresh retry budget and clears the accumulated delay; repeated
            // calls with the same path keep counting.
            if (LastBundlePath != config.Path)
            {
                LastBundlePath = config.Path;
                DownloadAttempts = 0;
                DelayForNextAttempt = 0;
                CurrentTimeSpent = 0;
            }

            // Reports a client error on exceeding the cap and starts no further download.
            if (DownloadAttempts > MaxRetries)
            {
                Log.Error("AssetBundle", ErrorCode.AssetBundleLoadFailure, "Gave up after '" + DownloadAttempts + "' asset bundle download attempts");
                // LoadBundle subscribes a callback before calling in, so the event is not null on
                // that path.
                OnBundleRequestResponse(AssetBundleResponseState.ClientError, null, config);
                return;
            }

            // Delays accumulate per path: a first call with 0, then retries with 1 and 2, leave
            // the third download waiting 3 seconds.
            DelayForNextAttempt += delay;
            DownloadAttempts++;

            if (config.IsClientCompatible)
            {
                CurrentTimeSpent = 0;
                // The timeout clock restarts for every attempt, so each download gets the full
                // TimeOutLimit.
                StartCoroutine(DownloadAndCacheBundle(config));
            }
            else
            {
                Log.Error("AssetBundle", ErrorCode.AssetBundleLoadFailure, "Internal error - client version is too low to use this asset bundle!");
                OnBundleRequestResponse(AssetBundleResponseState.ClientError, null, config);
            }
        }

        public static AssetBundleBuildSetup GetLocalBuildSetup() //this is NOT a manifest, but a local file containing an *overview* of a given manifest for the build target.
        {
            if (_bundleBuildSetup == null)
            {
                _bundleBuildSetup = Resources.Load<AssetBundleBuildSetup>(BuildSetupResource);
            }

            return _bundleBuildSetup;
        }

        public static int GetBranchIndexFromServer()
        {
            if (Application.isPlaying)
                return 0;
            return 0;
        }

        /// <summary>
        /// With AutomaticBranching in play mode, the name comes from the manifest branch at the
        /// index returned by GetBranchIndexFromServer; otherwise it is the build setup's
        /// TargetBranchName. The result can be null or empty, which BundleConfigs handles by
        /// falling back to the default name.
        /// </summary>
        public static string GetCurrentBranchName(CustomAssetBundleManifest manifest)
        {
            AssetBundleBuildSetup buildSetup = GetLocalBuildSetup();
            if (buildSetup.AutomaticBranching && Application.isPlaying)
            {
                int branch = GetBranchIndexFromServer();
                return manifest.GetBranchAtIndex(branch).Name;
            }
            return buildSetup.TargetBranchName;
        }

        /// <summary>
        /// True when the build setup does not mark bundle data as local.
        /// </summary>
        public static bool IsDownloadingAssetBundles()
        {
            return !AssetBundleBuildSetup.Load().LocalBundleData;
        }

        /// <summary>
        /// Reports exactly one of SlowConnection, ClientError or Complete through
        /// OnBundleRequestResponse, unless an exception is thrown while the bundle is handed over
        /// or unloaded.
        /// </summary>
        IEnumerator<object> DownloadAndCacheBundle(AssetBundleConfig bundleConfig)
        {
            // Wait until the caching state has become ready.
            while (!Caching.ready)
            {
                yield return null;
            }

            // Waits the whole accumulated delay for this path, not only the delay passed with the
            // latest call.
            if (DelayForNextAttempt > 0)
            {
                yield return new WaitForSeconds(DelayForNextAttempt);
            }

            var platformName = AssetBundleUtility.GetPlatformName();
            var url = AssetBundlePaths.GetPlatformSpecificResourceUrl(platformName, bundleConfig.Path, PathType.AbsoluteRemote);

            // The version number selects the cached copy: Unity's cache returns a stored bundle
            // with the same URL and version and downloads otherwise. The using block disposes the
            // request on every exit, including the yield break paths.
            using (var www = WWW.LoadFromCacheOrDownload(url, bundleConfig.Version))
            {
                // Wait for download to complete, adding each frame's delta until the timeout trips
                while (!www.isDone)
                {
                    CurrentTimeSpent += Time.deltaTime;
                    // The check compares summed frame times against the limit; the SlowConnection
                    // response leaves any further attempt to the subscriber.
                    if (CurrentTimeSpent > TimeOutLimit)
                    {
                        OnBundleRequestResponse(AssetBundleResponseState.SlowConnection, null, bundleConfig);
                        // break out of coroutine
                        yield break;
                    }
                    yield return null;
                }

                // Handle errors
                if (www.error != null)
                {
                    // The request's error text and URL go to the log; subscribers only receive
                    // ClientError.
                    Log.Error("AssetBundle", ErrorCode.AssetBundleLoadFailure, "WWW download '" + www.url + "' had an error: " + www.error);
                    OnBundleRequestResponse(AssetBundleResponseState.ClientError, null, bundleConfig);
                    // break out of coroutine
                    yield break;
                }

                // Get downloaded asset bundle
                try
                {
                    var downloadedBundle = www.assetBundle;
                    OnBundleRequestResponse(AssetBundleResponseState.Complete, downloadedBundle, bundleConfig);
                    // Subscribers must take what they need from the bundle during the callback:
                    // Unload(false) right after it frees the bundle itself while keeping objects
                    // already loaded from it.
                    www.assetBundle.Unload(false);
                }
                catch (Exception e)
                {
                    // An exception thrown by a subscriber or by the unload is logged and
                    // swallowed, so the coroutine ends and no failure response is sent.
                    Log.Error("AssetBundle", ErrorCode.AssetBundleLoadFailure, "Something went wrong with unloading bundle... attempting to handle gracefully, exception follows: " + e.Message + "\n\n" + e.StackTrace);
                }
            }

        }

        /// <summary>
        /// Returns false only when no URL can be built; outside play mode it returns true without
        /// sending anything, so the callback never runs.
        /// </summary>
        public static bool GetChecksumData(AzureWebServiceClient client, string platformName, Action<bool, byte[]> checksumDownloadedCallback)
        {
            var url = AssetBundlePaths.GetPlatformSpecificResourceUrl(platformName, AssetBundlePaths.ChecksumDataFilename, PathType.RelativeRemote);
            if (string.IsNullOrEmpty(url))
            {
                Log.Error("AssetBundle", ErrorCode.AssetBundleError, "Could get checksum data from remote, address was null");
                return false;
            }

            // only get remote data from play mode
            if (Application.isPlaying)
            {
                client.StartCoroutine(client.Get(url, AzureWebServiceClient.ContentType.JSON, checksumDownloadedCallback));
            }
            return true;
        }

        /// <summary>
        /// Same URL and return rule as GetChecksumData; outside play mode nothing is uploaded and
        /// the callback never runs.
        /// </summary>
        public static bool PutChecksumData(AzureWebServiceClient client, string platformName, byte[] ut8EncodedData, Action<bool, byte[]> checksumUploadedCallback)
        {            
            var url = AssetBundlePaths.GetPlatformSpecificResourceUrl(platformName, AssetBundlePaths.ChecksumDataFilename, PathType.RelativeRemote);
            if (string.IsNullOrEmpty(url))
            {
                Log.Error("AssetBundle", ErrorCode.AssetBundleError, "Could upload checksum data to remote, address was null");
                return false;
            }

            // only put data to remote from play mode
            if (Application.isPlaying)
            {
                client.StartCoroutine(client.Put(url, AzureWebServiceClient.ContentType.JSON, ut8EncodedData, checksumUploadedCallback));
            }
            return true;
        }

        /// <summary>
        /// The callback stays subscribed after the reply, and each call starts a new request even
        /// while an earlier one is still pending.
        /// </summary>
        public void LoadManifest(Action<bool, CustomAssetBundleManifest> manifestDownloadedCallback)
        {
            // using -= and then += prevents adding the same callback twice
            OnManifestRequestResponse -= manifestDownloadedCallback;
            OnManifestRequestResponse += manifestDownloadedCallback;
            CustomAssetBundleManifest.LoadRemote(WebClient, OnManifestDownloaded);
        }

        /// <summary>
        /// Every failure path requests the manifest again while NeverGoingToGiveUp is set;
        /// otherwise the failure is reported as (false, null).
        /// </summary>
        public void OnManifestDownloaded(bool success, byte[] data)
        {
           
            // NeverGoingToGiveUp from the build setup decides, on every failure path, between
            // requesting again and reporting failure.
            AssetBundleBuildSetup buildInfo = AssetBundleBuildSetup.Load();
            if (success)
            {
                try
                {
                    var result = Encoding.UTF8.GetString(data);
                    // Only a non-null deserialised manifest is cached.
                    var manifest = RestTools.JsonToObject<CustomAssetBundleManifest>(result, RestTools.DefaultJsonSerializationSettings);
                    if (manifest != null)
                    {
                        // CachedManifest is replaced only here, so a failed reply keeps the
                        // previous manifest in place.
                        CachedManifest = manifest;
                        if (OnManifestRequestResponse != null) { OnManifestRequestResponse(true, CachedManifest); }
                        return;
                    }
                    else
                    {
                        Log.Error("AssetBundle", ErrorCode.ManifestLoadFailure, "Manifest was null after json to object deserialisation.");
                        if (buildInfo.NeverGoingToGiveUp)
                        {
                            CustomAssetBundleManifest.LoadRemote(WebClient, OnManifestDownloaded);
                            return;
                        }
                    }
                }
                catch (Exception e)
                {
                    // The raw payload is decoded again and logged to show what failed to parse.
                    Log.Error("AssetBundles", ErrorCode.ManifestLoadFailure, "Encountered unexpected issue when using downloaded Asset Bundle Manifest: " + Encoding.UTF8.GetString(data) + "\nError Was: " + e.Message + "\n\n" + e.StackTrace);
                    if (buildInfo.NeverGoingToGiveUp)
                    {
                        CustomAssetBundleManifest.LoadRemote(WebClient, OnManifestDownloaded);
                        return;
                    }
                }
            }
            else
            {
                if (buildInfo.NeverGoingToGiveUp)
                {
                    CustomAssetBundleManifest.LoadRemote(WebClient, OnManifestDownloaded);
                    return;
                }
            }

            // Reached by each failure path when NeverGoingToGiveUp is off.
            if (OnManifestRequestResponse != null) { OnManifestRequestResponse(false, null); }
        }

        public void GetPaths(AssetBundle bundle)
        {
            string[] scenes = bundle.GetAllScenePaths();
            var sb = new StringBuilder("AssetBundle: '"+bundle.name+"' has the following scenePaths: ");
            foreach (var scene in scenes)
            {
                sb.Append("\n" + scene);
            }
        }

        /// <summary>
        /// Synchronous lookup of a bundle that an earlier download already put in Unity's cache.
        /// Returns null when the cache, the service or the manifest is not ready, when the key is
        /// missing from the current branch, or when the config reports the bundle as not cached.
        /// </summary>
        public static AssetBundle LoadCachedBundle(string key)
        {
            if (!Caching.ready || ServiceSingleton<AssetBundleService>.Instance == null || ServiceSingleton<AssetBundleService>.Instance.CachedManifest == null)
            {
                Log.Error("AssetBundle", ErrorCode.AssetBundleError, "Cache is not loaded");
                return null;
            }
            if (!ServiceSingleton<AssetBundleService>.Instance.CachedManifest.BundleConfigs.ContainsKey(key))
            {
                Log.Error("AssetBundle", ErrorCode.AssetBundleNotFound, "No asset bundle with this key in the manifest: '"+key +"'");
                return null;
            }

            var bundleConfig = ServiceSingleton<AssetBundleService>.Instance.CachedManifest.BundleConfigs[key];

            var platformName = AssetBundleUtility.GetPlatformName();
            var path =  bundleConfig.Path;
            

            // check if the bundle that exists in the cache... if cache is clear (or bundle has never been downloaded) then we cannot continue
            if (!bundleConfig.IsCached)
            {
                return null;
            }

            AssetBundle bundle;
            // Uses the same URL and version as DownloadAndCacheBundle, so the request resolves to
            // the cached copy.
            using (var modelsBundle = WWW.LoadFromCacheOrDownload(AssetBundlePaths.GetPlatformSpecificResourceUrl(platformName, bundleConfig.Path, PathType.AbsoluteRemote), bundleConfig.Version))
            {
                bundle = modelsBundle.assetBundle;
            }
            Log.ErrorIf("AssetBundle", bundle == null, ErrorCode.AssetBundleError, "Asset bundle returned null");

            return bundle;
        }

        /// <summary>
        /// The -= then += pair keeps one subscription per callback. The callback is never removed
        /// afterwards, so it also receives the results for later bundles.
        /// </summary>
        public static void LoadBundle(AssetBundleConfig config, Action<AssetBundleResponseState, AssetBundle, AssetBundleConfig> callback, float delay = 0)
        {
            ServiceSingleton<AssetBundleService>.Instance.OnBundleRequestResponse -= callback;
            ServiceSingleton<AssetBundleService>.Instance.OnBundleRequestResponse += callback;
            ServiceSingleton<AssetBundleService>.Instance.LoadBundleInternal(config, delay);
        }

        /// <summary>
        /// In play mode a non-empty ClientVersion.CurrentString wins; otherwise the BuildVersion
        /// text resource is read. With clamping, "1.4.12" becomes "1.4".
        /// </summary>
        public static string GetClientVersion(bool clampToMinorVersion = true)
        {

            string version = null;

            if (Application.isPlaying)
            {
                version = Brimedor.ClientVersion.CurrentString; 
                if(!string.IsNullOrEmpty(version))
                {
                    if(clampToMinorVersion)
                    {
                        return AssetBundleUtility.ClampVersionString(version);
                    }
                    return version;

                }
            }

            var sourceFile = Resources.Load("BuildVersion", typeof(TextAsset)) as TextAsset;

            Log.ErrorIf("AssetBundles", sourceFile == null || string.IsNullOrEmpty(sourceFile.text), ErrorCode.AssetBundleError, "Client version string was null in local file");


            if (clampToMinorVersion)
                return AssetBundleUtility.ClampVersionString(sourceFile.text);
            else
                return sourceFile.text;
        }

        /// <summary>
        /// Only major and minor are compared: client 1.3.7 against manifest 1.3.9 clamps to 1.3 and
        /// 1.3 and returns true, while client 1.3 against 1.4 shows the update alert and returns
        /// false. Dismissing the alert opens the app's store page.
        /// </summary>
        public static bool IsClientUpToDate(CustomAssetBundleManifest manifest)
        {
            string currentClientVer = GetClientVersion();

            if (AssetBundleUtility.IsBuildVersionBehind(currentClientVer, manifest.Client))
            {
                Singleton<Brimedor.SystemDialogService>.Instance.ShowAlertDismiss("Update Available", "Your version is " + currentClientVer + ", the version on the server is " + manifest.Client, (response) =>
                {
                    Application.OpenURL("https://play.google.com/store/apps/details?id=com.example.game");
                });
                return false;
            }

            return true;
        }

        public static bool IsCacheUpToDate(CustomAssetBundleManifest manifest)
        {
            if (manifest == null)
            {
                Log.Error("AssetBundle", ErrorCode.ManifestLoadFailure, "Manifest was null", null);
                return true;
            }

            // A client newer than the manifest, such as 1.5 against 1.4, counts as up to date
            // without checking the cache; otherwise every config in the current branch must be
            // cached.
            var clientVersion = AssetBundleService.GetClientVersion(true);
            if (AssetBundleUtility.IsBuildVersionAhead(clientVersion, manifest.Client))
            {
                return true;
            }
            bool IsCacheUpToDate = manifest.AreLatestBundlesCached();
            return IsCacheUpToDate;
        }

        public static CustomAssetBundleManifest UpdateBundlesWithUserChoice(CustomAssetBundleManifest currentManifest, string clientVersion, string bundleVersion)
        {
            var manifest = currentManifest;
            return manifest;

        }

        /// <summary>
        /// Joins with a forward slash, so a leading slash in relativeAssetBundlePath produces a
        /// double slash.
        /// </summary>
        public static string GetBundleFromStreamingAssetFolder(string relativeAssetBundlePath)
        {
             return GetStreamingAssetsFolderPath()+"/"+ relativeAssetBundlePath;
        }

        //certain plartforms do not allow reading directly from the streaming assets folder,
        // this returns you the folder to the correct platform.
        public static string GetStreamingAssetsFolderPath()
        {
            // In the editor the base is the process's working directory, not
            // Application.streamingAssetsPath, with backslashes turned into forward slashes.
            if (Application.isEditor)             {
             return "file://" + System.Environment.CurrentDirectory.Replace("\\", "/");
            }
            else if (Application.isWebPlayer){
                return System.IO.Path.GetDirectoryName(Application.absoluteURL).Replace("\\", "/") + "/StreamingAssets";
            }else if (Application.isMobilePlatform || Application.isConsolePlatform){
                return Application.streamingAssetsPath;
            }
            // For standalone player.
            else{
               return "file://" + Application.streamingAssetsPath;
            }        
        }
    }
}
