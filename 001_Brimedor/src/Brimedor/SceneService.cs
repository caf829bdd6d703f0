/*
 * Keeps a registry of GameScene wrappers, one per SceneState asset found under
 * Resources/SceneStates, and offers one Load* method per screen or popup. Initilize runs at
 * startup, builds the list and caches each known scene by its asset path, so every Load* method
 * needs Initilize to have run first. Most Load* methods store a static Context on the target panel
 * class and then start that scene's LoadAsync coroutine on the caller's MonoBehaviour, so the
 * context is in place before loading begins. Lower-level helpers load scenes by path or build
 * index through SceneManager, or step GameScene loaders while reporting Progress.
 */
using System;
using System.Diagnostics;
using System.Collections;
using System.Collections.Generic;
using JetBrains.Annotations;
using Brimedor.Debug;
using Brimedor.StateMachine;
using Brimedor.Village;
using Brimedor.Village.Shop;
using Brimedor.Village.UI;
using UnityEngine;
using UnityEngine.SceneManagement;
using TrollsModel;
using TrollsModel.Rules;
using TutorialRules = TrollsModel.TutorialRules;
using Brimedor.Tutorial;
using Debug = UnityEngine.Debug;

namespace Brimedor
{
	public static class SceneService
	{
		/// <summary>
		/// Build indexes of the scenes loaded by index.
		/// </summary>
		public static class Scene
		{
			/// <summary>
			/// Build index 0, the first scene in the build list; usable with LoadScene(int).
			/// </summary>
			public const int EntryScene = 0;
		}

		/// <summary>
		/// Every GameScene created by Initilize, in the order Resources.LoadAll returned their
		/// SceneState assets; null until Initilize has run.
		/// </summary>
		public static List<GameScene> Scenes
		{
			get { return scenes; }
		}

		/// <summary>
		/// Fraction of the current LoadScenes batch that has finished, set after each scene; for
		/// example 3 of 4 scenes done gives 0.75.
		/// </summary>
		public static float Progress { get; set; }
		/// <summary>
		/// Set by LoadScenes to "Loading " plus the SceneState being loaded, and to a fixed
		/// completion text once the batch ends.
		/// </summary>
		public static string CurrentProgressText { get; set; }
		
		/// <summary>
		/// Full asset path of the scene SceneManager treats as active, such as
		/// "Assets/Scenes/Village.unity", so comparisons need the same full-path form.
		/// </summary>
		public static string ActiveEditorScenePath
		{
			get { return SceneManager.GetActiveScene().path; }
		}
		
		/// <summary>
		/// Unity calls this automatically at startup because of RuntimeInitializeOnLoadMethod. It
		/// recreates the scene list from every SceneState asset, then resolves each cached field by
		/// path; a field stays null when no asset has that exact path, and the Load* method using
		/// that field needs it to be non-null.
		/// </summary>
		[RuntimeInitializeOnLoadMethod]
		[UsedImplicitly]
		public static void Initilize()
		{
			scenes = new List<GameScene>();
			SceneState[] sceneStates = Resources.LoadAll<SceneState>("SceneStates");
			foreach (SceneState sceneState in sceneStates)
			{
				GameScene gameScene = new GameScene(sceneState);
				scenes.Add(gameScene);
			}
			
			// Paths must match SceneState.Scene exactly, including the folder and the ".unity"
			// extension.
			debug = FindScene("Assets/Scenes/Debug.unity");
			village = FindScene("Assets/Scenes/Village.unity");
			settings = FindScene("Assets/Scenes/Settings.unity");
			upgrade = FindScene("Assets/Scenes/Upgrade.unity");
			info = FindScene("Assets/Scenes/Info.unity");
			unlock = FindScene("Assets/Scenes/Unlock.unity");
			entityUpgrade = FindScene("Assets/Scenes/EntityUpgrade.unity");
			collect = FindScene("Assets/Scenes/Collect.unity");
			achievement = FindScene("Assets/Scenes/Achievement.unity");
			campaign = FindScene("Assets/Scenes/Campaign.unity");
			armySelection = FindScene("Assets/Scenes/ArmySelection.unity");
			game = FindScene("Assets/Scenes/Game.unity");
			pause = FindScene("Assets/Scenes/LevelPause.unity");
			levelVictory = FindScene("Assets/Scenes/LevelVictory.unity");
			levelDefeat = FindScene("Assets/Scenes/LevelDefeat.unity");
			dialogPopup = FindScene("Assets/Scenes/DialogPopup.unity");
			systemPopup = FindScene("Assets/Scenes/SystemPopup.unity");
			bannerPopup = FindScene("Assets/Scenes/BannerPopup.unity");
			gemShop = FindScene("Assets/Scenes/GemShop.unity");
			goldShop = FindScene("Assets/Scenes/GoldShop.unity");
			workerShop = FindScene("Assets/Scenes/WorkerShop.unity");
			villageShop = FindScene("Assets/Scenes/VillageShop.unity");
			guide = FindScene("Assets/Scenes/Guide.unity");
			workerBusy = FindScene("Assets/Scenes/WorkerBusy.unity");
			missingCurrency = FindScene("Assets/Scenes/MissingCurrency.unity");
			dailyCurrency = FindScene("Assets/Scenes/DailyCurrency.unity");
			tutorial = FindScene("Assets/Scenes/Tutorial.unity");
			accountSelection = FindScene("Assets/Scenes/AccountSelection.unity");
		}
		
		/// <summary>
		/// Exact, case-sensitive comparison against the full active scene path.
		/// </summary>
		public static bool IsActiveEditorScene(string scene)
		{
			return ActiveEditorScenePath == scene;
		}

		private static List<GameScene> scenes;
		
		/// <summary>
		/// Attaches a GameObject to the registered scene with that path; a path with no registered
		/// SceneState is ignored silently, and with duplicate paths only the first match is
		/// updated.
		/// </summary>
		public static void AddScene(string scenePath, GameObject go)
		{
			GameScene scene = scenes.Find(s => s.SceneState.Scene == scenePath);
			if (scene != null)
			{
				scene.GameObject = go;
			}
		}

		/// <summary>
		/// Returns null for a null or empty path and when no registered scene matches; with
		/// duplicate paths the first in the list wins. Reads scenes, so it is only valid after
		/// Initilize.
		/// </summary>
		public static GameScene FindScene(string scene)
		{
			if (string.IsNullOrEmpty(scene))
			{
				return null;
			}
			return scenes.Find(s => s.SceneState.Scene == scene);
		}

		/// <summary>
		/// Runs each scene's loader inside this coroutine by stepping it with MoveNext and
		/// re-yielding its values, so the caller's coroutine waits on the same operations. Progress
		/// is index divided by loadCount, so loadCount should equal the number of scenes for it to
		/// end at exactly 1; with loadCount 4, two finished scenes give 0.5.
		/// </summary>
		private static IEnumerator LoadScenes(IEnumerable<GameScene> scenesToLoad, int loadCount)
		{
			int index = 0;
			foreach (GameScene scene in scenesToLoad)
			{
				IEnumerator loadScene = LoadScene(scene);
				CurrentProgressText = "Loading " + scene.SceneState;
				while (loadScene.MoveNext())
				{
					yield return loadScene.Current;
				}
				index++;
				Progress = (float)index/loadCount;
			}
			CurrentProgressText = "AllStartupScenesLoaded";
		}
		
		/// <summary>
		/// Steps the GameScene's own Load enumerator, handing it a fresh stopwatch, and yields what
		/// it yields. The scene is added to loadedScenes only when the loader finishes: a stopped
		/// coroutine never reaches the Add, and loading the same scene twice adds it twice.
		/// </summary>
		public static IEnumerator LoadScene(GameScene gameScene)
		{
			Stopwatch watch = Stopwatch.StartNew();
			IEnumerator load = gameScene.Load(watch);
			while (load.MoveNext())
			{
				yield return load.Current;
			}
			loadedScenes.Add(gameScene);
		}
		
		private static readonly List<GameScene> loadedScenes = new List<GameScene>(); 
		
		/// <summary>
		/// Returns null when the scene at that path is already loaded, so callers must handle null.
		/// The path is cut to its file name before loading, so "Assets/Scenes/Game.unity" becomes
		/// "Game"; an empty name logs an error and also returns null. Loads additively, keeping the
		/// current scenes.
		/// </summary>
		public static AsyncOperation LoadSceneAdditiveAsync(string sceneToLoad)
		{
			UnityEngine.SceneManagement.Scene scene = SceneManager.GetSceneByPath(sceneToLoad);
			if (scene.isLoaded)
			{
				return null;
			}
			sceneToLoad = System.IO.Path.GetFileNameWithoutExtension(sceneToLoad);
			if (string.IsNullOrEmpty(sceneToLoad))
			{
				Log.ErrorNullRef("Scene", "SceneToLoad");
				return null;
			}
			return SceneManager.LoadSceneAsync(sceneToLoad, LoadSceneMode.Additive);
		}
		
		/// <summary>
		/// Same checks and name conversion as LoadSceneAdditiveAsync, but loads in Single mode,
		/// which unloads the currently loaded scenes.
		/// </summary>
		public static AsyncOperation LoadSceneAsync(string sceneToLoad)
		{
			UnityEngine.SceneManagement.Scene scene = SceneManager.GetSceneByPath(sceneToLoad);
			if (scene.isLoaded)
			{
				return null;
			}
			sceneToLoad = System.IO.Path.GetFileNameWithoutExtension(sceneToLoad);
			if (string.IsNullOrEmpty(sceneToLoad))
			{
				Log.ErrorNullRef("Scene", "SceneToLoad");
				return null;
			}
			return SceneManager.LoadSceneAsync(sceneToLoad);
		}

		/// <summary>
		/// Synchronous load by build index, such as Scene.EntryScene, replacing the current scenes.
		/// </summary>
		public static void LoadScene(int v)
		{
			SceneManager.LoadScene(v);
		}
		
		/// <summary>
		/// The done callback selects the requested tab once the debug scene has loaded, so
		/// DebugPopup.Instance must exist by then. Like every Load* method here, the coroutine runs
		/// on the given behaviour and stops if that behaviour's GameObject is deactivated or
		/// destroyed.
		/// </summary>
		public static Coroutine LoadDebug(MonoBehaviour behaviour, DebugPopup.TabIndex tabIndex)
		{
			return behaviour.StartCoroutine(debug.LoadAsync(behaviour, null, null, delegate
			{
				DebugPopup.Instance.SelectedTab = tabIndex;
			}));
		}

		/// <summary>
		/// The guide's parameters travel through the static Guide.Context, set before the coroutine
		/// starts; LoadAsync itself receives null as its context.
		/// </summary>
		public static Coroutine LoadGuide(MonoBehaviour behaviour, LocationType locationType, string text, TutorialRules.GuidePosition position, bool closeButton, bool stopTime, Action closeAction, Action pre = null, Action done = null)
		{
			Guide.Context = new Guide.GuideContext(locationType, text, position, closeButton, stopTime, closeAction);
			return behaviour.StartCoroutine(guide.LoadAsync(behaviour, null, pre, done));
		}

		public static Coroutine LoadSettings(MonoBehaviour behaviour, Action pre = null, Action done = null)
		{
			return behaviour.StartCoroutine(settings.LoadAsync(behaviour, null, pre, done));
		}

		public static Coroutine LoadVillage(MonoBehaviour behaviour, Action pre = null, Action done = null)
		{
			return behaviour.StartCoroutine(village.LoadAsync(behaviour, null, pre, done));
		}

		/// <summary>
		/// Upgrade, Unlock and Info differ only in the target scene; all three pass an
		/// UpgradeEntity holding the rule and level as the LoadAsync context.
		/// </summary>
		public static Coroutine LoadUpgrade(MonoBehaviour behaviour, UpgradeRule upgradeRule, int level, Action pre = null, Action done = null)
		{
			return LoadUpgradeEntityPanel(behaviour, upgrade, upgradeRule, level, pre, done);
		}
		
		public static Coroutine LoadUnlock(MonoBehaviour behaviour, UpgradeRule upgradeRule, int level, Action pre = null, Action done = null)
		{
			return LoadUpgradeEntityPanel(behaviour, unlock, upgradeRule, level, pre, done);
		}
		
		public static Coroutine LoadInfo(MonoBehaviour behaviour, UpgradeRule upgradeRule, int level, Action pre = null, Action done = null)
		{
			return LoadUpgradeEntityPanel(behaviour, info, upgradeRule, level, pre, done);
		}

		
		
		/// <summary>
		/// Here entityUpgrade is the bool parameter, which hides the cached scene field of the same
		/// name inside this method.
		/// </summary>
		public static Coroutine LoadCollect(MonoBehaviour behaviour, Upgrade upgrade, bool entityUpgrade, Action pre = null, Action done = null)
		{
			CollectPanel.Context = new CollectPanelContext(upgrade, entityUpgrade);
			return behaviour.StartCoroutine(collect.LoadAsync(behaviour, null, pre, done));
		}
		
		/// <summary>
		/// Unlike most loaders, the panel context goes in as the LoadAsync argument rather than
		/// through a static field.
		/// </summary>
		public static Coroutine LoadEntityUpgrade(MonoBehaviour behaviour, LocationType location, UpgradeType type, bool showAll = false, UpgradeRule rule = null, bool scrollInsta = false, Action<UpgradeEntry> scrollDone = null, Action pre = null, Action done = null)
		{
			var context = new EntityUpgradePanel.EntityUpgradePanelContext(location, type, showAll, rule, scrollInsta, scrollDone);
			return behaviour.StartCoroutine(entityUpgrade.LoadAsync(behaviour, context, pre, done));
		}

		private static Coroutine LoadUpgradeEntityPanel(MonoBehaviour behaviour, GameScene scene, UpgradeRule upgradeRule, int level, Action pre = null, Action done = null)
		{
			var context = new UpgradeEntity {UpgradeRule = upgradeRule, Level = level};
			return behaviour.StartCoroutine(scene.LoadAsync(behaviour, context, pre, done));
		}
		
		public static Coroutine LoadPause(MonoBehaviour behaviour, Action pre = null, Action done = null)
		{
			return behaviour.StartCoroutine(pause.LoadAsync(behaviour, null, pre, done));
		}

		public static Coroutine LoadVictoryPanel(MonoBehaviour behaviour, int stars, int trollsLost, Action pre = null, Action done = null)
		{
			LevelVictoryPanel.Context = new LevelVictoryPanel.VictoryContext
			{
				Stars = stars,
				TrollsLost = trollsLost
			};
			return behaviour.StartCoroutine(levelVictory.LoadAsync(behaviour, null, pre, done));
		}

		public static Coroutine LoadDefeatPanel(MonoBehaviour behaviour, Action pre = null, Action done = null)
		{
			LevelDefeatPanel.Context = new DefeatContext();
			return behaviour.StartCoroutine(levelDefeat.LoadAsync(behaviour, null, pre, done));
		}

		/// <summary>
		/// Returns null without loading while a banner is already open. The same string goes into
		/// BannerContext together with the parameters and is also passed to LoadAsync.
		/// </summary>
		public static Coroutine LoadBannerPopup(MonoBehaviour behaviour, string context, Action pre = null, Action done = null, params object[] parameters)
		{
			// safety precaution, only one BannerPopup is allowed at all time.
			if (BannerPopup.IsOpened)
			{
				return null;
			}
			BannerPopup.Context = new BannerPopup.BannerContext(context, parameters);
			return behaviour.StartCoroutine(bannerPopup.LoadAsync(behaviour, context, pre, done));
		}
		
		/// <summary>
		/// The context is stored statically on DialogPopup and also passed to LoadAsync.
		/// </summary>
		public static Coroutine LoadDialogPopup(MonoBehaviour behaviour, DialogPopup.DialogPopupContext context, Action pre = null, Action done = null)
		{
			DialogPopup.Context = context;
			return behaviour.StartCoroutine(dialogPopup.LoadAsync(behaviour, context, pre, done));
		}
		
		/// <summary>
		/// The context is stored statically on SystemPopup and also passed to LoadAsync.
		/// </summary>
		public static Coroutine LoadSystemPopup(MonoBehaviour behaviour, SystemPopup.SystemPopupContext context, Action pre = null, Action done = null)
		{
			SystemPopup.Context = context;
			return behaviour.StartCoroutine(systemPopup.LoadAsync(behaviour, context, pre, done));
		}
		
		/// <summary>
		/// minimumValue defaults to 0 and reaches the panel only through GemShopPanel.Context.
		/// </summary>
		public static Coroutine LoadGemShop(MonoBehaviour behaviour, int minimumValue = 0, Action pre = null, Action done = null)
		{
			GemShopPanel.Context = new GemShopContext
			{
				MinimumValue = minimumValue
			};
			return behaviour.StartCoroutine(gemShop.LoadAsync(behaviour, null, pre, done));
		}

		public static Coroutine LoadGoldShop(MonoBehaviour behaviour, Action pre = null, Action done = null)
		{
			return behaviour.StartCoroutine(goldShop.LoadAsync(behaviour, null, pre, done));
		}

		public static Coroutine LoadWorkerShop(MonoBehaviour behaviour, Action pre = null, Action done = null)
		{
			return behaviour.StartCoroutine(workerShop.LoadAsync(behaviour, null, pre, done));
		}

		public static Coroutine LoadVillageShop(MonoBehaviour behaviour, Offer offer, Action pre = null, Action done = null)
		{
			VillageShopPanel.Context = offer;
			return behaviour.StartCoroutine(villageShop.LoadAsync(behaviour, null, pre, done));
		}
		
		/// <summary>
		/// Hides the tutorial arrow, then regenerates the stage from the level rule before the
		/// scene starts loading; a null rule loads army selection without regenerating the stage.
		/// </summary>
		public static Coroutine LoadArmySelection(MonoBehaviour behaviour, LevelRule context, Action pre = null, Action done = null)
		{
			TutorialController.HideArrow();
			if (context != null)
			{
				Stage.Instance.Generate(context);
			}
			return behaviour.StartCoroutine(armySelection.LoadAsync(behaviour, context, pre, done));
		}
		
		public static Coroutine LoadWorkerBusy(MonoBehaviour behaviour, UpgradeType type, Action pre = null, Action done = null)
		{
			WorkerBusyPanel.Context = type;
			return behaviour.StartCoroutine(workerBusy.LoadAsync(behaviour, null, pre, done));
		}

		/// <summary>
		/// Same stage generation as LoadArmySelection, but the tutorial arrow is left as it is;
		/// context defaults to null.
		/// </summary>
		public static Coroutine LoadGame(MonoBehaviour behaviour, LevelRule context = null, Action pre = null, Action done = null)
		{
			if (context != null)
			{
				Stage.Instance.Generate(context);
			}
			return behaviour.StartCoroutine(game.LoadAsync(behaviour, context, pre, done));
		}

		/// <summary>
		/// Hides the tutorial arrow and passes campaignRule straight through as the LoadAsync
		/// context.
		/// </summary>
		public static Coroutine LoadCampaign(MonoBehaviour behaviour, CampaignRule campaignRule, Action pre = null, Action done = null)
		{
			TutorialController.HideArrow();
			return behaviour.StartCoroutine(campaign.LoadAsync(behaviour, campaignRule, pre, done));
		}
		
		/// <summary>
		/// The success callback travels inside MissingCurrencyContext, while pre and done are the
		/// generic hooks of LoadAsync.
		/// </summary>
		public static Coroutine LoadMissingCurrency(MonoBehaviour behaviour, CurrencyValue currency, Action success = null, Action pre = null, Action done = null)
		{
			MissingCurrencyContext context = new MissingCurrencyContext
			{
				CurrencyValue = currency,
				Success = success
			};

			return behaviour.StartCoroutine(missingCurrency.LoadAsync(behaviour, context, pre, done));
		}
		
		public static Coroutine LoadTutorial(MonoBehaviour behaviour, Action pre = null, Action done = null)
		{
			return behaviour.StartCoroutine(tutorial.LoadAsync(behaviour, null, pre, done));
		}

		public static Coroutine LoadAchievements(MonoBehaviour behaviour, Action pre = null, Action done = null)
		{
			return behaviour.StartCoroutine(achievement.LoadAsync(behaviour, null, pre, done));
		}

		/// <summary>
		/// The account list itself is passed as the LoadAsync context.
		/// </summary>
		public static Coroutine LoadAccountSelection(MonoBehaviour behaviour, List<DbPlayer> accounts, Action pre = null, Action done = null)
		{
			return behaviour.StartCoroutine(accountSelection.LoadAsync(behaviour, accounts, pre, done));
		}
		
		public static Coroutine LoadDailyCurrency(MonoBehaviour behaviour, Action pre = null, Action done = null)
		{
			return behaviour.StartCoroutine(dailyCurrency.LoadAsync(behaviour, null, pre, done));
		}

		/// <summary>
		/// Cached by Initilize; each stays null when no SceneState with the matching path exists.
		/// </summary>
		private static GameScene debug;
		private static GameScene village;
		private static GameScene settings;
		private static GameScene upgrade;
		private static GameScene info;
		private static GameScene unlock;
		private static GameScene entityUpgrade;
		private static GameScene collect;
		private static GameScene achievement;
		private static GameScene campaign;
		private static GameScene armySelection;
		private static GameScene game;
		private static GameScene pause;
		private static GameScene levelVictory;
		private static GameScene levelDefeat;
		private static GameScene dialogPopup;
		private static GameScene systemPopup;
		private static GameScene bannerPopup;
		private static GameScene gemShop;
		private static GameScene goldShop;
		private static GameScene workerShop;
		private static GameScene villageShop;
		private static GameScene guide;
		private static GameScene workerBusy;
		private static GameScene missingCurrency;
		private static GameScene tutorial;
		private static GameScene accountSelection;
		private static GameScene dailyCurrency;
	}
}
