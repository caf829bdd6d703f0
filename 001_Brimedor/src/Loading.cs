using System.Collections;
using System.Linq;
using AssetBundles;
using Brimedor;
using Facebook.Unity;
using UnityEngine;

/// <summary>
/// The entry scene's object: starts the Facebook SDK, loads the rules, fetches the asset bundle
/// manifest and downloads the bundles not cached yet (a cached rules bundle then replaces the
/// rules), logs the player in (selecting the account loads the progress from its save game) and
/// then opens the village.
/// </summary>
public class Loading : MonoBehaviour
{
	/// <summary>A manifest that does not come within this time is left to arrive later; rules stay on Resources.</summary>
	private const float ManifestTimeout = 10f;

	public static bool IsLoading { get; private set; }
	public static CustomAssetBundleManifest AssetBundleManifest { get; private set; }

	private AssetBundleConfig downloading;

	private IEnumerator Start()
	{
		IsLoading = true;
		DontDestroyOnLoad(gameObject);
		FB.Init();

		Rules.AddRulesChangedListener(() => Debug.Log("Loading: rules loaded"));

		var answered = false;
		var waited = 0f;
		AssetBundleService.Instance.LoadManifest((success, manifest) =>
		{
			answered = true;
			AssetBundleManifest = manifest;
		});
		while (!answered && waited < ManifestTimeout)
		{
			waited += Time.unscaledDeltaTime;
			yield return null;
		}
		Debug.Log(AssetBundleManifest != null ? "Loading: asset bundle manifest fetched" : "Loading: no asset bundle manifest, rules stay on Resources");
		if (AssetBundleManifest != null && AssetBundleService.IsDownloadingAssetBundles() && !AssetBundleService.IsCacheUpToDate(AssetBundleManifest))
		{
			foreach (var config in AssetBundleManifest.BundleConfigs.Values.Where(config => !config.IsCached).ToList())
			{
				downloading = config;
				AssetBundleService.LoadBundle(config, OnBundleResponse);
				while (downloading != null)
				{
					yield return null;
				}
			}
		}
		AssetBundleConfig rulesBundle;
		if (AssetBundleManifest != null && AssetBundleManifest.BundleConfigs.TryGetValue("rules", out rulesBundle) && rulesBundle.IsCached)
		{
			// The rules read from Resources at Awake give way to the cached rules bundle.
			AssetBundleService.Instance.IsReady = true;
			Rules.LoadAllRules();
		}

		LoginServer.Instance.LoginFailedEvent += () => Debug.LogError("Loading: login failed");
		yield return StartCoroutine(LoginServer.Instance.LoginPlayer());
		while (!LoginServer.LoggedIn || !GameProgress.Instance.Loaded)
		{
			yield return null;
		}
		Debug.Log("Loading: logged in as " + LoginSettings.PlayerId + ", progress loaded");

		IsLoading = false;
		yield return SceneService.LoadVillage(this, null, () => Debug.Log("Loading: village loaded"));
	}

	private void OnBundleResponse(AssetBundleResponseState state, AssetBundle bundle, AssetBundleConfig config)
	{
		Debug.Log("Loading: asset bundle '" + config.Path + "' " + state);
		if (config == downloading)
		{
			downloading = null;
		}
	}
}
