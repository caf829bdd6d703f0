using System;
using System.Linq;
using JetBrains.Annotations;
using Polyglot;
using Brimedor.StateMachine;
using Brimedor.Tutorial;

using UnityEngine;

namespace Brimedor.Village {
	/// <summary>
	/// One row of the village upgrade list; chooses which of its buttons to show from the upgrade's
	/// current state.
	/// </summary>
	public class UpgradeEntry : BehaviourExt {
		// Common fields
		#region Common fields
		#pragma warning disable 0649
		[SerializeField]
		public LocalizedText nameText;
		[SerializeField]
		public LocalizedText DescText;
		[SerializeField, State("Brimedor")]
		private Preview.UpgradePreview preview;
		[SerializeField, State("Brimedor")]
		private ProgressSlider progressSlider;
		#pragma warning restore 0649
		#endregion
		
		#region Availableupgradepanel: Collecting previews
		#pragma warning disable 0649
		[SerializeField, State("Brimedor")]
		private ButtonContent upgradeButton;
		[SerializeField]
		private LocalizedText upgradeButtonText;
		[SerializeField, State("Brimedor")]
		private ButtonContent unlockButton;
		[SerializeField]
		private LocalizedText unlockButtonText;
		[SerializeField, State("Brimedor")]
		private CurrencyButtonContent speedUpButton;
		[SerializeField, State("Brimedor")]
		private ButtonContent collectButton;
		[SerializeField, State("Brimedor")]
		private ButtonContent selectButton;
		[SerializeField, State("Brimedor")]
		private ButtonContent infoButton;
		[SerializeField, State("Brimedor")]
		private ButtonContent showButton;
		#pragma warning restore 0649
		#region Locked
		#pragma warning disable 0649
		[SerializeField, State("Brimedor")]
		private TextContent requiredUpgrade;
		#pragma warning restore 0649
		#endregion

		#region Required new upgrade
		#pragma warning disable 0649
		[SerializeField, State("Brimedor")]
		private TextContent requiredCollect;
		[SerializeField]
		private LocalizedText requiredUupgradeButtonText;
		#pragma warning restore 0649
		#endregion
		#endregion

		#region States
		#pragma warning disable 0649
		[SerializeField]
		private FSMState off;
		[SerializeField]
		private FSMState armySelection;
		#pragma warning restore 0649
		#endregion

		[NonSerialized]
		private Upgrade upgrade;
		[NonSerialized]
		private TrollsModel.Rules.UpgradeRule upgradeRule;

		#region GameObjects
		#pragma warning disable 0649
		[SerializeField]
		private DebugUpgradeEntry debug;
		#pragma warning restore 0649
		#endregion

		#region Common properties
		public TrollsModel.Rules.UpgradeRule UpgradeRule {
			get {
				return upgradeRule;
			}
			set {
				// Setting a non-null rule relays the name keys and looks up the upgrade, which
				// rebuilds the whole layout; null only stores it.
				upgradeRule = value;
				if (upgradeRule != null) {
					// Get data
					nameText.Key = upgradeRule.NameLocalizationKey;
					DescText.Key = upgradeRule.DescLocalizationKey;
					Upgrade = Upgrades.Instance.Upgrade(upgradeRule.UpgradedEntityName);
				}
			}
		}

		public Upgrade Upgrade {
			get {
				return upgrade;
			}
			// Still calls UpdateLayout on null, after logging, which relies on UpgradeRule and
			// upgrade being set.
			private set {
				upgrade = value;
				if (upgrade == null) {
					Log.ErrorNullRef("UpgradeEntry", "UpgradeData for " + (UpgradeRule != null ? UpgradeRule.Name : "UpgradeRule (null)"), this);
				}
				// Places the upgrade
				UpdateLayout();
			}
		}
		public IAlpha MaterialEffect {
			get {
				return preview.MaterialEffect;
			}
		}
		#endregion

		private void ToggleButtons(bool canUnlock, bool canUpgrade, bool collect, bool select, bool speedUp, bool isRequiredUpgrade, bool isRequiredCollect, bool show) {
			unlockButton.SetActive(canUnlock);
			upgradeButton.SetActive(canUpgrade);
			collectButton.SetActive(collect);
			selectButton.SetActive(select);
			speedUpButton.SetActive(speedUp);
			requiredUpgrade.SetActive(isRequiredUpgrade);
			requiredCollect.SetActive(isRequiredCollect);
			showButton.SetActive(show);
		}

		public void UpdateExistingData() {
			// Update preview information
			var upgradeLevel = Upgrade != null ? Upgrade.Level : 0;
			// Not-yet-unlocked upgrades (level 0) are drawn fully decoloured.
			var decolorAmount = upgradeLevel > 0 ? 0 : 1f;
			preview.UpdateData(upgradeLevel, PlayerEntityService.PrefabLevel(UpgradeRule, upgradeLevel), decolorAmount);
			// Update progress states
			progressSlider.UpdateUpgrade(Upgrade);
			// Save progress state, whether this entity is collectable at all
			var isInProgress = progressSlider.IsActive;
			// Save availableWorkers state, whether we can start a new upgrade
			var availableWorkers = Upgrades.Instance.AvailableWorkers(UpgradeRule.Type);
			// Save selection state, whether we are selecting an army - Buildings are not selectable
			var isSelectable = armySelection.IsCurrentState && UpgradeRule.Type != TrollsModel.Rules.UpgradeType.Building;


			// Check if this upgrade is upgradable: it needs enough gold in the bank to do so, at least one Worker, and to not have a progress bar and to not be selectable
			var requireUnlock = Upgrades.Instance.CanUnlock(Upgrade) && !isSelectable && !isInProgress;
			// Unlock and upgrade are exclusive: unlock takes priority.
			var requireUpgrade = Upgrades.Instance.CanUpgrade(Upgrade) && !isSelectable && !isInProgress && !requireUnlock;
			// Check if this upgrade requires another upgrade first
			var isRequiredUpgrade = Upgrades.Instance.RequiredUpgrade(Upgrade);
			// Check if this upgrade is collectable: it needs a progress bar, not to be selecting an army, and to not have been collected yet
			var requireCollect = Upgrades.Instance.CanCollect(Upgrade) && !isSelectable && !isInProgress;
			// Check if this upgrade is pending, ready for meaningful collecting (against being randomly collected by selecting another entry)
			var collected = Upgrades.Instance.CompletedUpgrades.FirstOrDefault(up => up != null && up.Type == Upgrade.Type);
			// Check if we need a villager for the selected upgrade
			var isRequiredCollect = availableWorkers == 0 && collected != null && !isInProgress && !isSelectable && !requireCollect;
			// Check if we are locked, clicking us will jump to this upgrade if yes.
			var isRequiredNewUpgrade = isRequiredCollect ? false : isRequiredUpgrade != null && isRequiredUpgrade.Upgrade != null && !isInProgress && !isSelectable && !requireUnlock && !requireUpgrade && !requireCollect && UpgradeRule.Type != TrollsModel.Rules.UpgradeType.Ultimate;
			// ShowButton to advertise available upgrades
			var showButtonActive = isRequiredNewUpgrade;
			// Update Speed Up button
			speedUpButton.UpdateButton(Upgrade);
			// The hint button says Upgrade once unlocked and Unlock before.
			requiredUupgradeButtonText.Key = upgradeLevel > 0 ? UpgradeRule.UpgradeKey : UpgradeRule.UnlockKey;
			// Apply changes
			ToggleButtons(requireUnlock, requireUpgrade, requireCollect, isSelectable, isInProgress && !isSelectable, isRequiredNewUpgrade, isRequiredCollect, showButtonActive);
			
			// Update interface texts
			if (requiredUpgrade.IsActive && isRequiredUpgrade != null) {
				requiredUpgrade.SetParameters(Localization.Get(isRequiredUpgrade.Upgrade.NameLocalizationKey), isRequiredUpgrade.Level);
			}
			if (requiredCollect.IsActive && collected != null) {
				requiredCollect.SetParameter(Localization.Get(collected.NameLocalizationKey));
			}
			
			// GameObjects
			debug.UpdateUpgrade(Upgrade);
		}
		#region UpdateInterface
		// Run only when data changes, for performance reasons do not run this in Update or LateUpdate.
		private void UpdateLayout() {
			// Preview
			UpdatePreview();

			// Button graphics
			unlockButtonText.Key = UpgradeRule.UnlockKey;
			if (string.IsNullOrEmpty(unlockButtonText.Key)) {
				Log.ErrorNullRef("UpgradeEntry", "UnlockKey for " + UpgradeRule.Name);
			}
			unlockButton.SetListener(OnUnlockClick);
			upgradeButtonText.Key = UpgradeRule.UpgradeKey;
			if (string.IsNullOrEmpty(upgradeButtonText.Key)) {
				Log.ErrorNullRef("UpgradeEntry", "UpgradeKey for " + UpgradeRule.Name);
			}
			upgradeButton.SetListener(OnUpgradeClick);
			TutorialController.AddTutorialElement(upgradeButton);
			collectButton.SetListener (OnCollectClick);
			TutorialController.AddTutorialElement(collectButton);
			selectButton.SetListener(OnSelectClick);
			TutorialController.AddTutorialElement(selectButton);
			speedUpButton.SetListener(OnSpeedUpClick);
			TutorialController.AddTutorialElement((ButtonContent)speedUpButton);
			infoButton.SetListener(OnInfoClick);
			TutorialController.AddTutorialElement(infoButton);
			showButton.SetListener(OnShowClick);
			
			UpdateExistingData();
		}
		
		private void UpdatePreview() {
			preview.Put();
			preview.UpgradeRule = UpgradeRule;
			// Uses the field upgrade directly, so a missing upgrade throws here despite the null
			// log above.
			preview.Create(Upgrades.Instance.UpgradeLevel(UpgradeRule.Name), PlayerEntityService.PrefabLevel(UpgradeRule, upgrade.Level));
		}
		#endregion
		#region Select UpgradeButton
		private void OnCollectClick() {
			if (!VerifyUpgrade("OnCollectClick")) {
				return;
			}
			Sound.Instance.PlayClick();
			Upgrades.Instance.CollectUpgrade(Upgrade, OnCollected);
		}
		
		private void OnSpeedUpClick() {
			if (!VerifyUpgrade("OnSpeedUpClick")) {
				return;
			}
			Sound.Instance.PlayClick();
			InProgress.SpeedUpIfWeCanAfford(Upgrade, OnCollected);
		}

		private void OnSelectClick() {
			if (!VerifyUpgrade("OnSelectClick")) {
				return;
			}
			Sound.Instance.PlayClick();
			TutorialController.HideArrow();
			FSMService.GoBackInStack();
			// Army selection is loaded after stepping back in the state stack; the rule is
			// selected once loading completes.
			SceneService.LoadArmySelection(this, null, null, () => Army.ArmySelection.Instance.SelectUpgradeRule(UpgradeRule));
		}

		private void OnShowClick() {
			if (!VerifyUpgrade("OnShowClick")) {
				return;
			}
			Sound.Instance.PlayClick();
			TutorialController.HideArrow();
			var requiredUpgrade = Upgrades.Instance.RequiredUpgrade(Upgrade);
			// Step back to VillageScreen, to prepare going to the correct building selection, for which the upgrade is required
			SceneService.LoadUpgrade(this, requiredUpgrade.Upgrade.Rule, requiredUpgrade.Level-1);
		}

		private void OnInfoClick() {
			if (!VerifyUpgrade("OnInfoClick")) {
				return;
			}
			Sound.Instance.PlayClick();
			TutorialController.HideArrow();
			SceneService.LoadInfo(this, UpgradeRule, Upgrade.Level, () => FSMService.Go(off));
		}
		
		public void OnUpgradeClick() {
			if (!VerifyUpgrade("OnUpgradeClick")) {
				return;
			}
			Sound.Instance.PlayClick();
			TutorialController.HideArrow();
			SceneService.LoadUpgrade(this, UpgradeRule, Upgrade.Level, () => FSMService.Go(off));
		}
		
		private void OnUnlockClick() {
			if (!VerifyUpgrade("OnUnlockClick")) {
				return;
			}
			Sound.Instance.PlayClick();
			TutorialController.HideArrow();
			SceneService.LoadUnlock(this, UpgradeRule, Upgrade.Level, () => FSMService.Go(off));
		}

		/// <summary>
		/// Guards every click so a half-initialised entry only logs instead of throwing; the name
		/// argument is not used.
		/// </summary>
		private bool VerifyUpgrade(string click) {
			if (UpgradeRule == null) {
				Log.ErrorNullRef("UpgradeEntry", "UpgradeRule", this);
				return false;
			}
			if (Upgrade == null) {
				Log.ErrorNullRef("UpgradeEntry", "UpgradeData", this);
				return false;
			}
			return true;
		}
		#endregion
		#region Collect

		// Runs in LateUpdate to make sure that if upgrading or collecting is done this frame, we respond to it here.
		[UsedImplicitly]
		public void LateUpdate() {
			// Data
			if (Upgrade != null) {
				progressSlider.UpdateUpgrade(Upgrade);
			}
		}
		
		/// <summary>
		/// Undoes what UpdateLayout registers with the tutorial and returns preview objects to the
		/// pool.
		/// </summary>
		public void Put() {
			TutorialController.RemoveElement(upgradeButton);
			TutorialController.RemoveElement(collectButton);
			TutorialController.RemoveElement(selectButton);
			TutorialController.RemoveElement((ButtonContent)speedUpButton);
			TutorialController.RemoveElement(infoButton);
			preview.Put();
		}
		
		private void OnCollected() {
			SceneService.LoadCollect(this, Upgrade, true);
		}
		#endregion
		#region Tutorial Api
		private void ShowTutorialAtButton(ButtonContent content, TrollsModel.TutorialRules.TutorialActionRule rule, string textKey) {
			if (content.TutorialElement == null) {
				Log.ErrorNullRef("UpgradeEntry", "Button.TutorialElement", content.Button);
				return;
			}
			content.ShowTutorial(null, rule, textKey);
		}
		
		public void ShowTutorialAtCollectButton(TrollsModel.TutorialRules.TutorialActionRule rule, string textKey) {
			ShowTutorialAtButton(collectButton, rule, textKey);
		}

		public void ShowTutorialAtSpeedupButton(TrollsModel.TutorialRules.TutorialActionRule rule, string textKey) {
			ShowTutorialAtButton(speedUpButton, rule, textKey);
		}

		public void ShowTutorialAtUpgradeButton(TrollsModel.TutorialRules.TutorialActionRule rule, string textKey) {
			ShowTutorialAtButton(upgradeButton, rule, textKey);
		}

		public void ShowTutorialAtUnlockButton(TrollsModel.TutorialRules.TutorialActionRule rule, string textKey) {
			ShowTutorialAtButton(unlockButton, rule, textKey);
		}
		#endregion
		#region Util
		public void UpdateUnitAlpha(float alpha) {
			preview.UpdateUnitAlpha(alpha);
		}

		public void Collect() {
			OnCollectClick();
		}
		#endregion
	}
}
