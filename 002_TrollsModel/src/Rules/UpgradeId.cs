/*
 * Identifies each upgradeable building, spell and troll; None is zero, and every other member
 * takes its number from its position.
 */
namespace TrollsModel.Rules
{
		public enum UpgradeId
		{
				None,
				Barracks,
				DragonDen,
				GemMine,
				GoldMine1,
				GoldMine2,
				GoldMine3,
				GoldStorage,
				Market,
				SupplyFarm1,
				SupplyFarm2,
				SupplyFarm3,
				SupplyStorage,
				TownHall,
				WizardTower,
				SpellFreeze,
				SpellPyroblast,
				SpellRoot,
				SpellShock,
				TrollDragonFire,
				TrollEmmaTrilane,
				TrollFighterBrute,
				TrollFuseBomb,
				TrollHildurBounce,
				TrollRockShield,
				TrollShamanLightning,
				TrollSlingshotFrost,
				TrollSlingshotMulti,
				TutorialPyroblast,
				TutorialRagnarok,
				UltimateRagnarok,
				/// <summary>
				/// By position DwarfCave is 31 and Nergrit 39, so inserting a member earlier shifts
				/// every later value.
				/// </summary>
				DwarfCave,
				MojoHut,
				TrollCauldronFire,
				TrollRockMolten,
				TrollShamanFire,
				TrollFighterTank,
				SpellHammer,
				SpellFlameStrike,
				Nergrit,
		}
}
