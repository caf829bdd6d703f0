/*
 * Describes an upgrade and its levels, and builds localization keys from Name and Type the first
 * time they are read. Run PostProcess before relying on Id or UpgradeId, because it resolves both
 * from Name. Each key getter caches its first non-empty result, so later changes to Name or Type
 * do not show up.
 */
using System;
using System.Collections.Generic;
using ProtoBuf;

namespace TrollsModel.Rules
{
	[ProtoContract(SkipConstructor = true)]
	public class UpgradeRule : INamedRule, IPostProcess, ILocalizedName, ILocalizedDesc, IContainsLevels<UpgradeLevelRule> {

		[ProtoMember(1)] public string Name { get; set; }

		[ProtoMember(2)] public List<UpgradeLevelRule> Levels { get; set; }

		[ProtoMember(3)] public int StartingLevel;

		[ProtoMember(4)] public UpgradeType Type;

		[ProtoMember(5)] public string UpgradedEntityName;

		[ProtoMember(6)] public string NameLocalizationKey { get; set; }

		[ProtoMember(7)] public bool AutoLevel { get; set; }

		[ProtoMember(8)] public string DescLocalizationKey { get; set; }

		[ProtoMember(12)] public bool ComingSoon { get; set; }

		private string unlockKey;

		public string UnlockKey {
			get {
				if (string.IsNullOrEmpty(unlockKey)) {
					// Built from TypeName, so a Type named Wall gives ACTION_UNLOCK_WALL.
					unlockKey = "ACTION_UNLOCK_" + TypeName;
				}
				return unlockKey;
			}
		}

		private string upgradeKey;

		public string UpgradeKey {
			get {	
				if (string.IsNullOrEmpty(upgradeKey)) {
					upgradeKey = "ACTION_UPGRADE_" + TypeName;
				}
				return upgradeKey;
			}
		}

		private string upgradeTitleKey;

		public string UpgradeTitleKey {
			get {	
				if (string.IsNullOrEmpty(upgradeTitleKey)) {
					// Name.ToUpper uses the current culture and throws NullReferenceException when
					// Name is null.
					upgradeTitleKey = Name.ToUpper() + "_UPGRADE_TITLE";
				}
				return upgradeTitleKey;
			}
		}

		private string unlockTitleKey;

		public string UnlockTitleKey {
			get {	
				if (string.IsNullOrEmpty(unlockTitleKey)) {
					unlockTitleKey = Name.ToUpper() + "_UNLOCK_TITLE";
				}
				return unlockTitleKey;
			}
		}

		[ProtoMember(10)] public UpgradeId UpgradeId;

		[ProtoMember(11)] public int Id;

		private string typeName;

		public string TypeName {
			get {

				if (string.IsNullOrEmpty(typeName)) {
					// Enum.GetName returns null for a Type value that has no named member, and
					// calling ToUpper on that throws.
					typeName = Enum.GetName(typeof (UpgradeType), Type).ToUpper();
				}
				return typeName;
			}
		}

		public void PostProcess() {
			// Enum.Parse is case-sensitive here and throws ArgumentException when Name matches no
			// UpgradeId member; Id then holds that member's numeric value.
			UpgradeId = (UpgradeId) Enum.Parse(typeof (UpgradeId), Name);
			Id = (int)UpgradeId;
			PostProcessUtil.PostProcess((INamedRule)this);
		}

		public override string ToString() {
			return ToStringUtil.ToString(this);
		}
	}
}
