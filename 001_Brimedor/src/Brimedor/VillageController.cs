/*
 * Runs the village scene's start-up flow and its tutorial hooks. Start waits for loading and the
 * entity panel, then listens to the main village state machine and to upgrade collected/completed
 * events. When the main village, village and entity upgrade states are all current with an empty
 * FSM stack, OnVillageViewed may first check the asset bundle manifest, then fires VillageViewed
 * and either plays the village tutorial or shows an offer, starts push messages and opens the
 * daily currency panel. The static tutorial methods route tutorial actions to village UI and
 * finish tutorials only while the village state is current.
 */
namespace Brimedor
{
	using System.Collections;
	using AssetBundles;
	using Brimedor.StateMachine;
	using Brimedor.Village;
	using TrollsModel;
	using TrollsModel.Rules;
	using TrollsModel.TutorialRules;
	using UnityEngine;
	using UnityEngine.Events;

	public class VillageController : ServiceSingleton<VillageController> 
	{
		[SerializeField]
		private FSMState mainVillage;
		
		[SerializeField]
		private FSMState village;

		[SerializeField]
		private FSMState talkingHead;

		[SerializeField]
		private FSMState entityUpgrade;
		
		[SerializeField]
		private GameObject blocker;

		public UnityEvent VillageViewed = new UnityEvent();

		public override IEnumerator Start()
		{
			// The base start runs to completion before any waiting or subscribing here.
			yield return StartCoroutine(base.Start());

			while (Loading.IsLoading)
			{
				yield return null;
			}

			while (!VillageEntityPanel.HasInstance())
			{ 
				// Wait for start to finish.
				yield return null;
			}

			// Subscriptions are made only after loading ends and the entity panel exists, so no
			// state change or upgrade event is handled before then.
			FSMService.AddStateChangedListener(OnStateChanged, mainVillage.FSM);

			Upgrades.UpgradeCollected += UpgradesOnUpgradeCollected;
			Upgrades.UpgradeCompleted += UpgradesOnUpgradeCompleted;
		}

		private void UpgradesOnUpgradeCompleted(Upgrade upgrade)
		{
			var rule = Upgrades.UpgradeRule(upgrade);
			// Only tower upgrades count; on completion they finish the tutorial only when its
			// current step is the speed-up button step.
			if (rule != null && rule.Type == UpgradeType.TowerUpgrade)
			{
				// Finish final tutorial
				if (Tutorials.IsCurrentTutorialActionId(LocationType.UGVillage, ActionId.SPEEDUP_UPGRADE_SPEEDUP_BUTTON))
				{
					FinishCurrentTutorial();
				}
			}
		}

		private void UpgradesOnUpgradeCollected(Upgrade upgrade)
		{
			var rule = Upgrades.UpgradeRule(upgrade);
			// On collection, a tower upgrade finishes the tutorial only when its current step is
			// selecting an entity for upgrade.
			if (rule != null && rule.Type == UpgradeType.TowerUpgrade)
			{
				// Finish final tutorial
				if (Tutorials.IsCurrentTutorialActionId(LocationType.UGVillage, ActionId.SELECT_ENTITY_FOR_UPGRADE))
				{
					FinishCurrentTutorial();
				}
			}
		}

		private void OnStateChanged(FSMDesc fsm, StateDesc state)
		{
			// If state isn't one we care about get out
			if (fsm != mainVillage.FSM && fsm != village.FSM && fsm != entityUpgrade.FSM)
			{
				return;
			}

			// Requires all three states current and nothing pushed on the FSM stack; any other
			// state change leaves the view flow unstarted.
			if (mainVillage.IsCurrentState && village.IsCurrentState && entityUpgrade.IsCurrentState && FSMStack.Count == 0)
			{
				StartCoroutine(OnVillageViewed());
			}
		}

		private IEnumerator DownloadAssetBundles()
		{
			var hasServerResponse = false;
			CustomAssetBundleManifest cachedManifest = null;
			
			AssetBundleService.Instance.LoadManifest((success, manifest) =>
			{
				hasServerResponse = true;
				cachedManifest = manifest;
			});
			// This is true only if the callback already ran before LoadManifest returned and
			// produced no manifest.
			if (hasServerResponse && cachedManifest == null)
			{
				Log.Error("AssetBundle", ErrorCode.CouldNotDownloadAssetBundleManifest, "Could not connect to the server", null);
			}

			// Polls once per frame until a manifest arrives. Resetting hasServerResponse means
			// each failed response shows a single alert, and its Retry button issues a new load
			// that stores the manifest only on success.
			while (cachedManifest == null)
			{
				// Failed to connect, show a dialog
				if (hasServerResponse && cachedManifest == null)
				{
					hasServerResponse = false;
					
					Log.Error("AssetBundle", ErrorCode.CouldNotDownloadAssetBundleManifest, "Could not connect to the server", null);
					Singleton<SystemDialogService>.Instance.ShowAlert("Can't Connect to Server", "Retry", response =>
					{
						AssetBundleService.Instance.LoadManifest((success, manifest) =>
						{
							if (success)
							{
								hasServerResponse = true;
								cachedManifest = manifest;
							}
						});
					}, SystemDialogService.OkButton);
				}

				yield return null;
			}

			// A client older than the manifest stops here, so the cache check below is skipped.
			if (!AssetBundleService.IsClientUpToDate(cachedManifest))
			{
				Log.Error("AssetBundle", ErrorCode.ClientIsBehindAssetBundleManifest, "Client version is behind asset bundle manifest version. In builds, this will prompt the user. In dev, this will error and quit", null);
				yield break;
			}

			// An out-of-date cache offers a download that reloads the entry scene.
			if (!AssetBundleService.IsCacheUpToDate(cachedManifest))
			{
				Singleton<SystemDialogService>.Instance.ShowAlertDismiss("New Update Available", "Download Now", response =>
				{
					SceneService.LoadScene(SceneService.Scene.EntryScene);
				});
			}
		}

		IEnumerator OnVillageViewed()
		{
			if (AssetBundleService.IsDownloadingAssetBundles())
			{
				yield return StartCoroutine(DownloadAssetBundles());
			}

			FireVillageViewedEvent();

			// While a tutorial runs, the location is marked viewed and the offer, push and daily
			// currency steps are all skipped.
			var isTutorial = PlayTutorial();

			// Don't play after login dialogs while tutorial is running.
			if (isTutorial)
			{
				Singleton<GameProgress>.Instance.AddLocationViewed(LocationType.UGVillage);
				yield break;
			}

			// The blocker stays active until OpenOffer or the shop's callback clears it, and the
			// loop below waits on it frame by frame.
			blocker.SetActive(true);
			Singleton<Offers>.Instance.FindOneVillageOffer(OpenOffer);

			while (blocker.activeSelf)
			{
				yield return null;
			}

			Singleton<PushService>.Instance.StartReceivingPushMessages();

			if (DailyGems.CanCollect())
			{
				// Waits for the daily currency scene to load, then for its panel to close.
				yield return SceneService.LoadDailyCurrency(this);

				while (DailyCurrencyPanel.HasInstance() && DailyCurrencyPanel.Instance.IsOpen)
				{
					yield return null;
				}
			}
		}

		void OpenOffer(Offer offer)
		{
			// A null offer means nothing to show, so the blocker is cleared at once.
			if (offer == null)
			{
				DisableBlocker();
				return;
			}

			if (IsVillageState())
			{
				// DisableBlocker is passed to the shop load so the blocker is cleared by the shop,
				// not here.
				SceneService.LoadVillageShop(this, offer, null, DisableBlocker);
			}
			else
			{
				UnityEngine.Debug.Log("Cant load village shop as we are not in the village state");
				DisableBlocker();
			}
		}

		void DisableBlocker()
		{
			blocker.SetActive(false);
		}

		static bool PlayTutorial()
		{
			Singleton<Tutorials>.Instance.PlayTutorial(LocationType.UGVillage);
			// Reports whether the tutorial call left a current tutorial.
			return Tutorials.CurrentTutorial != null;
		}

		/// <summary>
		/// Called from the tutorial system.
		/// </summary>
		/// <param name="tutorial"></param>
		/// <param name="action"></param>
		public static void DoAction(TutorialRule tutorial, TutorialActionRule action)
		{
			// Most actions point the player at a UI element; the specialty and campaign actions
			// select on the panel and finish the tutorial straight away, and FINISH_TUTORIAL does
			// nothing here.
			switch (action.Id)
			{
				case ActionId.SELECT_ENTITY_FOR_UPGRADE:
					VillageEntityPanel.Instance.ShowSelectedEntity(action, tutorial.TextLocalizationKey);
					break;

				case ActionId.SPEEDUP_UPGRADE_SPEEDUP_BUTTON:
					VillageGizmoManager.Instance.ShowArrowAtSpeedupButton(action, tutorial.TextLocalizationKey);
					break;

				case ActionId.UPGRADE_FINISH_BUTTON:
					VillageEntityPanel.Instance.ShowSelectedEntity(action, tutorial.TextLocalizationKey);
					break;

				case ActionId.UPGRADE_TOWER_SPECIALTY:
					VillageEntityPanel.Instance.SelectUpgrade(action.Entity);
					FinishTutorial(tutorial);
					break;

				case ActionId.UPGRADE_TOWER_CAMPAIGN:
					VillageEntityPanel.Instance.SelectCampaign(action.Entity);
					FinishTutorial(tutorial);
					break;

				case ActionId.SHOW_UPGRADE_ARROW:
					VillageGizmoManager.Instance.ShowArrowAtUpgradeButton(action, tutorial.TextLocalizationKey);
					break;

				case ActionId.SHOW_WIZARD_TOWER_ARROW:
					VillageGizmoManager.Instance.ShowArrowAtWizardTowerButton(action, tutorial.TextLocalizationKey);
					break;

				case ActionId.SHOW_BARRACKS_ARROW:
					VillageGizmoManager.Instance.ShowArrowAtBarracksButton(action, tutorial.TextLocalizationKey);
					break;

				case ActionId.FINISH_TUTORIAL:
					break;

				case ActionId.SHOW_ACHIEVEMENTS_ARROW:
					VillageOverlay.Instance.ShowArrowAtAchievementButton(action, tutorial.TextLocalizationKey);
					break;

				case ActionId.UPGRADE_OPEN_ACHIEVEMENTS:
					VillageOverlay.Instance.ShowArrowAtAchievementButton(action, tutorial.TextLocalizationKey);
					break;

				case ActionId.SELECT_ENTITY_FOR_UPGRADE_TO_SEE_INFO:
					VillageEntityPanel.Instance.ShowSelectedEntity(action, tutorial.TextLocalizationKey);
					break;
			}
		}

		public static void FinishOpenAchievementTutorial()
		{
			if (Tutorials.IsCurrentTutorialActionId(LocationType.UGVillage, ActionId.SHOW_ACHIEVEMENTS_ARROW))
			{
				FinishCurrentTutorial();
			}
		}

		public static void FinishCurrentTutorial()
		{
			if(Tutorials.CurrentTutorial != null)
			{
				FinishTutorial(Tutorials.CurrentTutorial);
			}
		}

		static void FinishTutorial(TutorialRule tutorial)
		{
			// Without a controller instance, or while another state is pushed or not current,
			// finishing is silently skipped.
			if (!HasInstance() || !Instance.IsVillageState())
			{
				return;
			}
			Singleton<Tutorials>.Instance.FinishTutorial(tutorial);
		}

		private bool IsVillageState()
		{
			// Unlike OnStateChanged's check, this does not require the entity upgrade state to be
			// current.
			return mainVillage.IsCurrentState && village.IsCurrentState && FSMStack.Count == 0;
		}

		private void FireVillageViewedEvent()
		{
			// The field starts non-null; the check only matters if it is later set to null.
			if (VillageViewed != null)
			{
				VillageViewed.Invoke();
			}
		}
	}
}
