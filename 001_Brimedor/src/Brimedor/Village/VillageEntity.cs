/*
 * Presents one village object (building, campaign entry, shop or plain decoration) by reading its
 * data from a VillageEntityRule and its scene anchors from a pooled VillageEntitySettings. Most
 * rule-derived properties return a fixed default while the rule is null, and several anchors fall
 * back to the entity's own Transform while settings are missing. VillageEntityRule must be set
 * before Create, because Create fetches the settings from PoolService keyed by that rule and
 * Destroy hands them back under the same key. Subclasses register their Graphic components so
 * tinting and selection outlines can be applied to them together.
 */
using System;
using System.Collections.Generic;
using TrollsModel;
using TrollsModel.Rules;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

namespace Brimedor.Village
{
	public class VillageEntity : BehaviourExt
	{
		/// <summary>
		/// Assigned at runtime through the property. Every rule-based getter below checks this for
		/// null and returns a default (empty string, null, Misc, None, false) instead.
		/// </summary>
		[NonSerialized]
		private TrollsModel.VillageEntityRule villageEntityRule;
		/// <summary>
		/// Null until Create runs and handed back to the pool in Destroy, so settings-based members
		/// are only meaningful between those two calls.
		/// </summary>
		[NonSerialized]
		private VillageEntitySettings settings;
		/// <summary>
		/// Filled by subclasses through AddGraphics. The loops below skip null entries, which also
		/// covers Unity objects that have been destroyed since they were added.
		/// </summary>
		private List<Graphic> graphics = new List<Graphic>();

		public TrollsModel.VillageEntityRule VillageEntityRule
		{
			get { return this.villageEntityRule; }
			set
			{
				this.villageEntityRule = value;
			}
		}

		public string CampaignName
		{
			get { return this.VillageEntityRule != null ? this.VillageEntityRule.CampaignName : String.Empty; }
		}

		/// <summary>
		/// Non-campaign entities get null without any lookup. Otherwise the rule is looked up by
		/// CampaignName, and IsCampaignAvailable treats a null result as unavailable.
		/// </summary>
		public CampaignRule CampaignRule
		{
			get
			{
				if (!this.IsCampaign) return null;
				return Rules.Campaigns.TryGetValue(this.CampaignName);
			}
		}

		public UpgradeType UpgradeType
		{
			get { return this.VillageEntityRule != null ? this.VillageEntityRule.UpgradeType : UpgradeType.Misc; }
		}

		public string BuildingName
		{
			get { return this.VillageEntityRule != null ? this.VillageEntityRule.UpgradeName : String.Empty; }
		}

		/// <summary>
		/// Not cached: each read repeats the name lookup in Upgrades.Instance. Non-buildings return
		/// null quietly, while a building with an empty name or an unknown upgrade logs an error
		/// and then returns null.
		/// </summary>
		public Upgrade Upgrade
		{
			get
			{
				if (!this.IsBuilding)
					return null;

				var upgradeName = this.BuildingName;
				if (string.IsNullOrEmpty(upgradeName) == true)
				{
					Log.ErrorNullRef("VillageEntity", "buildingName");
					return null;
				}

				var data = Upgrades.Instance.Upgrade(upgradeName);
				if (data == null)
					Log.Error("VillageEntity", ErrorCode.VillageEntityCouldNotFindBuilding, "No upgrade found for building '" + upgradeName + "'.");

				return data;
			}
		}

		public string UpgradedEntityName
		{
			get
			{
				if (IsBuilding == false) return null;
				return this.UpgradeRule.UpgradedEntityName;
			}
		}

		public UpgradeRule UpgradeRule
		{
			get
			{
				if (IsBuilding == false) return null;
				return Upgrades.UpgradeRule(this.Upgrade);
			}
		}

		/// <summary>
		/// StatusIconPoint, GroundPoint and ArrowPoint fall back to this entity's Transform when
		/// settings are missing. HarvestNumberPoint, UpgradeCompletePoint and GizmoSize return null
		/// instead, so callers of those three must check.
		/// </summary>
		public Transform HarvestNumberPoint
		{
			get { return this.Settings != null ? this.Settings.HarvestNumberPoint : null; }
		}

		public Transform StatusIconPoint
		{
			get { return this.Settings != null ? this.Settings.StatusIconPoint : this.Transform; }
		}

		public RectTransform UpgradeCompletePoint
		{
			get { return this.Settings != null ? this.Settings.UpgradeCompletePoint : null; }
		}

		public Transform GroundPoint
		{
			get { return this.Settings != null ? this.Settings.GroundPoint : this.Transform; }
		}

		public Transform ArrowPoint
		{
			get { return this.Settings != null ? this.Settings.ArrowPoint : this.Transform; }
		}

		public RectTransform GizmoSize
		{
			get { return this.Settings != null ? this.Settings.GizmoSize : null; }
		}

		public bool IsBuilding
		{
			get { return this.VillageEntityRule != null && this.VillageEntityRule.IsBuilding; }
		}

		public bool IsCampaign
		{
			get { return this.VillageEntityRule != null && this.VillageEntityRule.IsCampaign; }
		}

		public string NameKey
		{
			get { return this.VillageEntityRule != null ? this.VillageEntityRule.NameLocalizationKey : null; }
		}

		public string SelectionSound
		{
			get { return this.VillageEntityRule != null ? this.VillageEntityRule.SelectionSound : null; }
		}

		public string ConstructionSiteSound
		{
			get { return this.VillageEntityRule != null ? this.VillageEntityRule.ConstructionSiteSound : null; }
		}

		public VillageEntityGizmo Gizmo { get; set; }

		public VillageEntitySettings Settings
		{
			get { return this.settings; }
			protected set { this.settings = value; }
		}

		public ShopType ShopType
		{
			get { return this.VillageEntityRule != null ? this.VillageEntityRule.ShopType : ShopType.None; }
		}

		/// <summary>
		/// With no rule, ShopType reads as None, so the entity does not count as a shop.
		/// </summary>
		public bool IsShop
		{
			get { return this.ShopType != ShopType.None; }
		}

		public bool IsCampaignAvailable
		{
			get { return this.CampaignRule != null; }
		}

		public TutorialElement TutorialElement
		{
			get { return this.settings.TutorialElement; }
		}

		/// <summary>
		/// The cases are checked in a fixed order. Buildings take the flag from their upgrade rule,
		/// campaigns take it from their first chapter, and anything else uses the rule's own flag.
		/// </summary>
		public bool ComingSoon
		{
			get
			{
				if (this.IsBuilding)
					return this.UpgradeRule.ComingSoon;
				if (this.IsCampaign)
				{
					// Assumes an available campaign has at least one chapter; an unavailable
					// campaign or a null first chapter counts as not coming soon.
					var campaignRule = this.CampaignRule;
					var firstChapter = campaignRule != null ? campaignRule.Chapters[0] : null;
					return firstChapter != null && firstChapter.ComingSoon;
				}
				return this.VillageEntityRule != null && this.VillageEntityRule.ComingSoon;
			}
		}

		public virtual void Create()
		{
			// The pool is keyed by the rule, so the rule must already be assigned when this runs.
			this.Settings = PoolService.Get(this.VillageEntityRule, this.Transform);
			// Clearing listeners first stops a reused settings object from keeping an earlier
			// owner's handler, so one click calls OnClick exactly once.
			this.Settings.Button.onClick.RemoveAllListeners();
			this.Settings.Button.onClick.AddListener(OnClick);
		}

		/// <summary>
		/// The Unity bool conversion means a settings object that has already been destroyed is not
		/// returned to the pool.
		/// </summary>
		public virtual void Destroy()
		{
			if (this.Settings)
			{
				PoolService.Put(this.VillageEntityRule, this.Settings);
			}
			GameObject.Destroy(this.GameObject);
		}

		protected void AddGraphics(Graphic[] graphics)
		{
			this.graphics.AddRange(graphics);
		}

		protected void ClearGraphics()
		{
			this.graphics.Clear();
		}

		public void OnClick()
		{
			Singleton<VillageEntityPanel>.Instance.ClickEntity(this);
			string sound = this.ConstructionSiteSound;
			// The construction sound is used only for a building whose upgrade is at level 0 and
			// only if that sound is set. For example, level 0 with a construction sound plays that
			// sound, while level 2 plays SelectionSound.
			if (this.Upgrade == null || this.Upgrade.Level > 0 || String.IsNullOrEmpty(sound))
				sound = this.SelectionSound;
			Sound.Instance.Play(sound);
		}

		/// <summary>
		/// Every live graphic fades to the color over 0.2 seconds, ignoring time scale and
		/// including alpha.
		/// </summary>
		protected void ColorGraphics(Color color)
		{
			for (var i = 0; i < this.graphics.Count; i++)
			{
				var g = this.graphics[i];
				if (g != null)
				{
					const float fadeTime = .2f;
					g.CrossFadeColor(color, fadeTime, true, true);
				}
			}
		}

		/// <summary>
		/// Adds a new red Outline with a 6-pixel offset to each live graphic. Deselect removes the
		/// Outline it finds on each of those objects.
		/// </summary>
		public void Select()
		{
			for (var i = 0; i < this.graphics.Count; i++)
			{
				var g = this.graphics[i];
				if (g != null)
				{
					var outline = g.gameObject.AddComponent<Outline>();
					outline.effectColor = Color.red;
					outline.effectDistance = new Vector2(6, 6);
				}
			}
		}

		public void Deselect()
		{
			for (var i = 0; i < this.graphics.Count; i++)
			{
				var outline = this.graphics[i];
				if (outline != null)
				{
					var outlineer = outline.gameObject.GetComponent<Outline>();
					GameObject.Destroy(outlineer);
				}
			}
		}

		/// <summary>
		/// Does nothing here; subclasses override it to react to harvesting.
		/// </summary>
		public virtual void HarvestEntity() { }
	}
}
