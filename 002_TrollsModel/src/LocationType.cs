namespace TrollsModel
{
		/// <summary>
		/// The locations of the game the player may be in. These may not correspond to the panels used to
		/// display the locations.
		/// </summary>
		public enum LocationType
		{
				/// <summary>No location.</summary>
				None,
				/// <summary>The location of the Achievement panel.</summary>
				Achievements,
				/// <summary>The location of the Spell part of the Army panel.</summary>
				ArmySelectSpell,
				/// <summary>The location of the Unit part of the Army panel.</summary>
				ArmySelectUnit,
				/// <summary>The location of the Ultimate part of the Army panel.</summary>
				ArmySelectUltimate,
				/// <summary>The location of the Gem part of the Shop panel.</summary>
				GemStore,
				/// <summary>The location of the Gold part of the Shop panel.</summary>
				GoldStore,
				/// <summary>The location of the Supply part of the Shop panel.</summary>
				SupplyStore,
				/// <summary>The location of the Worker part of the Shop panel.</summary>
				WorkerStore,
				/// <summary>The location of the Village part of the World panel.</summary>
				Village,
				/// <summary>The location of the Barracks part of the Building panel.</summary>
				Barracks,
				/// <summary>The location of the Wizard Tower part of the Building panel.</summary>
				WizardTower,
				/// <summary>The location of the Campaign part of the World panel.</summary>
				Campaign,
				/// <summary>The location of the Upgrade panel.</summary>
				Upgrade,
				/// <summary>The location of the Unlock panel.</summary>
				Unlock,
				/// <summary>The location of the Army panel.</summary>
				Army,
				/// <summary>The location of the Loading panel.</summary>
				Loading,
				/// <summary>The location of the Collect panel.</summary>
				Collect,
				AchievementGuide,
				ArmySelection,
				BuildingsScreen,
				Deck,
				EntityUpgradePanel,
				OfferMenu,
				Resource,
				Shop,
				SpellsScreen,
				UGVillage,
				UnitsScreen,
				UpgradePanel,
				Undefined = None,
		}
}
