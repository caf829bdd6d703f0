/*
 * Floating panel placed over a selected village entity that shows its name, level, upgrade
 * progress and context buttons (info, upgrade, speed-up, barracks, wizard tower, gold shop, supply
 * shop). VillageGizmoManager assigns VillageEntity and then calls OnSpawn. Start subscribes to the
 * upgrade events and wires the buttons, and LateUpdate keeps the panel on the entity's gizmo rect
 * every frame. Open refreshes the contents and sets the animator's "Open" bool, Close clears it,
 * and OnEnable reapplies it. The three upgrade handlers refresh the panel only when the event's
 * UpgradeName matches this entity's upgrade.
 */
using System;
using JetBrains.Annotations;
using Brimedor;
using Brimedor.Village;
using Brimedor.Village.UI;
using Brimedor.Tutorial;
using Polyglot;
using TrollsModel;
using TrollsModel.Rules;
using UnityEngine;
using UnityEngine.UI;

public class VillageEntityGizmo : BehaviourExt
{
	/// <summary>
	/// Moved to the entity's GizmoSize position each frame and sized from it in OnSpawn.
	/// </summary>
	[SerializeField]
	private RectTransform rect;
	[SerializeField]
	private Animator animator;

	[SerializeField]
	private LocalizedText entityName;
	[SerializeField]
	private Text entityLevel;

	[State("Brimedor")]
	[SerializeField]
	private ProgressSlider progress;

	[State("Brimedor")]
	[SerializeField]
	private ButtonContent infoButton;
	[SerializeField]
	[State("Brimedor")]
	private ButtonContent upgradeButton;
	public ButtonContent UpgradeButton { get { return this.upgradeButton; } }

	[State("Brimedor")]
	[SerializeField]
	private ButtonContent wizardTowerButton;
	public ButtonContent WizardTowerButton { get { return this.wizardTowerButton; } }

	[State("Brimedor")]
	[SerializeField]
	private ButtonContent barracksButton;
	public ButtonContent BarracksButton { get { return this.barracksButton; } }

	[SerializeField]
	[State("Brimedor")]
	private CurrencyButtonContent speedupButton;
	public ButtonContent SpeedupButton { get { return this.speedupButton; } }

	[State("Brimedor")]
	[SerializeField]
	private ButtonContent goldShopButton;
	public ButtonContent GoldShopButton { get { return this.goldShopButton; } }

	[State("Brimedor")]
	[SerializeField]
	private ButtonContent supplyShopButton;
	public ButtonContent SupplyShopButton { get { return this.supplyShopButton; } }

	/// <summary>
	/// Set by the manager before OnSpawn; the event handlers and refresh methods return early while
	/// it is null.
	/// </summary>
	[NonSerialized]
	private Brimedor.Village.VillageEntity villageEntity;
	public Brimedor.Village.VillageEntity VillageEntity
	{
		get { return this.villageEntity; }
		set { this.villageEntity = value; }
	}

	public bool IsOpen { get; set; }

	/// <summary>
	/// Each handler is unsubscribed before being subscribed, so it is registered once for this
	/// instance. The barracks and wizard tower buttons share one handler.
	/// </summary>
	[UsedImplicitly]
	public void Start()
	{
		Upgrades.UpgradeStarted -= this.UpgradeStarted;
		Upgrades.UpgradeStarted += this.UpgradeStarted;
		Upgrades.UpgradeCompleted -= this.UpgradeCompleted;
		Upgrades.UpgradeCompleted += this.UpgradeCompleted;
		Upgrades.UpgradeCollected -= this.UpgradeCollected;
		Upgrades.UpgradeCollected += this.UpgradeCollected;
		this.infoButton.SetListener(OnInfo);
		this.upgradeButton.SetListener(OnUpgrade);
		this.speedupButton.SetListener(OnSpeedUpUpgrade);
		this.wizardTowerButton.SetListener(OnEntityUpgrade);
		this.barracksButton.SetListener(OnEntityUpgrade);
		this.goldShopButton.SetListener(OnGoldShop);
		this.supplyShopButton.SetListener(OnSupplyShop);
	}

	/// <summary>
	/// Opens the missing-currency screen asking for 60 Supply.
	/// </summary>
	private void OnSupplyShop()
	{
		CommonButtonFunctionality();
		SceneService.LoadMissingCurrency(this, new CurrencyValue(Currency.Supply, 60));
	}

	/// <summary>
	/// The Settings check guards GizmoSize, which is read from the settings. Progress is refreshed
	/// only for buildings whose upgrade resolves.
	/// </summary>
	[UsedImplicitly]
	private void LateUpdate()
	{
		if (this.VillageEntity != null && this.VillageEntity.Settings != null)
		{
			this.rect.position = this.VillageEntity.GizmoSize.position;
			var upgradeData = this.VillageEntity.Upgrade;
			if (this.VillageEntity.IsBuilding && upgradeData != null)
			{
				this.progress.UpdateUpgrade(upgradeData);
			}
		}
	}

	/// <summary>
	/// Requires VillageEntity to be set, with settings, before this call.
	/// </summary>
	public void OnSpawn()
	{
		this.rect.sizeDelta = this.VillageEntity.GizmoSize.sizeDelta;
	}

	/// <summary>
	/// Contents are refreshed before the animator opens, so the panel never animates in with stale
	/// text.
	/// </summary>
	public void Open()
	{
		UpdateBuildingLevelText();
		UpdateButtons();
		IsOpen = true;
		this.animator.SetBool("Open", IsOpen);
	}

	/// <summary>
	/// For example, a level-2 barrack that is not upgrading shows info and barracks and hides
	/// speed-up. An upgrading building shows speed-up and hides info and upgrade. When no upgrade
	/// resolves, only info and upgrade are hidden, and the other buttons keep their current state.
	/// </summary>
	private void UpdateButtons()
	{
		if (this.VillageEntity == null)
			return;

		var upgradeData = this.VillageEntity.Upgrade;
		// Non-building entities have no upgrade, so their info and upgrade buttons are hidden.
		if (upgradeData == null)
		{
			this.infoButton.SetActive(false);
			this.upgradeButton.SetActive(false);
			return;
		}
		bool inProgress = upgradeData.Started;
		this.speedupButton.SetActive(inProgress);
		this.speedupButton.UpdateButton(upgradeData);


		var upgradeType = this.VillageEntity.UpgradeType;
		// Level 0 means not built yet, which hides info and the barracks and wizard tower buttons.
		bool built = upgradeData.Level > 0;
		this.barracksButton.SetActive(built && upgradeType == UpgradeType.Barrack);
		this.wizardTowerButton.SetActive(built && upgradeType == UpgradeType.Summoner);


		// Upgrade visibility also depends on whether UpgradePanel can open for this entity.
		this.infoButton.SetActive(inProgress == false && built);
		this.upgradeButton.SetActive(inProgress == false && EntityPanel<UpgradePanel>.CanOpen(this.VillageEntity));
		this.progress.UpdateUpgrade(this.VillageEntity.Upgrade);

		this.goldShopButton.SetActive(this.villageEntity.IsBuilding && Harvest.Instance.IsCurrencyStorage(upgradeData, Currency.Gold));
		this.supplyShopButton.SetActive(this.villageEntity.IsBuilding && Harvest.Instance.IsCurrencyStorage(upgradeData, Currency.Supply));
	}

	/// <summary>
	/// Reapplies the stored open state to the animator each time the object becomes active again.
	/// </summary>
	public void OnEnable()
	{
		this.animator.SetBool("Open", IsOpen);
	}

	public void Close()
	{
		IsOpen = false;
		this.animator.SetBool("Open", IsOpen);
	}

	/// <summary>
	/// This handler and the two below are identical apart from the event they answer.
	/// </summary>
	private void UpgradeCompleted(Upgrade upgrade)
	{
		if (upgrade == null)
			return;
		if (this.VillageEntity == null)
			return;
		// Each upgrade handler null-checks the entity's Upgrade before comparing names.
		if (this.VillageEntity.Upgrade != null && this.VillageEntity.Upgrade.UpgradeName == upgrade.UpgradeName)
		{
			UpdateBuildingLevelText();
			UpdateButtons();
		}
	}

	private void UpgradeStarted(Upgrade upgrade)
	{
		if (upgrade == null)
			return;
		if (this.VillageEntity == null)
			return;
		if (this.VillageEntity.Upgrade != null && this.VillageEntity.Upgrade.UpgradeName == upgrade.UpgradeName)
		{
			UpdateBuildingLevelText();
			UpdateButtons();
		}
	}

	private void UpgradeCollected(Upgrade upgrade)
	{
		if (upgrade == null)
			return;
		if (this.VillageEntity == null)
			return;
		if (this.VillageEntity.Upgrade != null && this.VillageEntity.Upgrade.UpgradeName == upgrade.UpgradeName)
		{
			UpdateBuildingLevelText();
			UpdateButtons();
		}
	}

	/// <summary>
	/// The level string is formatted by Upgrades from the entity's Upgrade, which is null for
	/// non-buildings.
	/// </summary>
	private void UpdateBuildingLevelText()
	{
		if (this.VillageEntity == null)
			return;

		this.entityName.Key = this.VillageEntity.NameKey;
		this.entityLevel.text = Upgrades.Instance.FormatedLevelString(this.VillageEntity.Upgrade);
	}

	/// <summary>
	/// The arrow is hidden and the click sound played even when the checks below bail out.
	/// </summary>
	private void OnSpeedUpUpgrade()
	{
		CommonButtonFunctionality();

		if (this.VillageEntity == null)
		{
			Log.ErrorNullRef("VillageEntityGizmo", "VillageEntity", this);
			return;
		}

		Upgrade upgradeData = this.VillageEntity.Upgrade;
		if (upgradeData == null)
		{
			Log.ErrorNullRef("VillageEntityGizmo", "VillageEntity.UpgradeData", this);
			return;
		}

		// The callback captures this upgrade. If the speed-up goes through, it selects and
		// collects the upgrade and then finishes the current tutorial.
		InProgress.SpeedUpIfWeCanAfford(upgradeData, () => SelectAndCollect(upgradeData));
	}

	private void SelectAndCollect(Upgrade upgrade)
	{
		AvailableUpgradePanel.SelectAndCollect(this, upgrade);
		VillageController.FinishCurrentTutorial();
	}

	private void OnInfo()
	{
		CommonButtonFunctionality();
		SceneService.LoadInfo(this, this.VillageEntity.UpgradeRule, this.VillageEntity.Upgrade.Level);
	}

	/// <summary>
	/// Level 0 opens the unlock screen and any other level opens the upgrade screen, each with the
	/// current level. For example, level 0 calls LoadUnlock with 0, and level 3 calls LoadUpgrade
	/// with 3.
	/// </summary>
	private void OnUpgrade()
	{
		CommonButtonFunctionality();
		int level = this.VillageEntity.Upgrade.Level;
		if (level == 0)
		{
			SceneService.LoadUnlock(this, this.VillageEntity.UpgradeRule, level);
		}
		else
		{
			SceneService.LoadUpgrade(this, this.VillageEntity.UpgradeRule, level);
		}
	}

	/// <summary>
	/// Shared by the barracks and wizard tower buttons. The entity's UpgradeType (Barrack or
	/// Summoner, per UpdateButtons) selects both the location and the screen.
	/// </summary>
	private void OnEntityUpgrade()
	{
		CommonButtonFunctionality();
		SceneService.LoadEntityUpgrade(this, PlayerEntityService.Location(this.VillageEntity.UpgradeType), this.VillageEntity.UpgradeType);
	}

	/// <summary>
	/// Every button handler starts with this step.
	/// </summary>
	private static void CommonButtonFunctionality()
	{
		TutorialController.HideArrow();
		Sound.Instance.PlayClick();
	}

	private void OnGoldShop()
	{
		CommonButtonFunctionality();
		SceneService.LoadGoldShop(this);
	}
}
