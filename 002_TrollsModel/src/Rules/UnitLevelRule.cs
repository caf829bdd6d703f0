/*
 * Holds the per-level stats of a unit as a protobuf-net contract, and after loading hands itself,
 * its Abilities dictionary and its AI dictionary to PostProcessUtil, passing this level's Index
 * with each dictionary. SkipConstructor means deserialization runs no constructor or field
 * initializer, so any collection missing from the data stays null.
 */
using System.Collections.Generic;
using ProtoBuf;

namespace TrollsModel.Rules
{
	[ProtoContract(SkipConstructor = true)]
	public class UnitLevelRule : IIndexedRule, ILevelUpgradeRule, INamedRule, IPlayerEntityRule, IPostProcess {

		[ProtoMember(1)] public string Name { get; set; }

		[ProtoMember(2)] public int Index { get; set; }

		[ProtoMember(3)] public EnemyUnitLevelRule Enemy;

		[ProtoMember(4)] public PlayerUnitLevelRule Player;

		[ProtoMember(5)] public int Health;

		[ProtoMember(6)] public float Speed;

		[ProtoMember(7)] public float RegenerationDelay;

		[ProtoMember(8)] public int RegenerationHealthPerSecond;

		/// <summary>
		/// Tags do not need to follow declaration order, because protobuf-net matches members by
		/// number; renumbering an existing member stops old data from loading into it.
		/// </summary>
		[ProtoMember(29)] public float CriticalChance { get; set; }

		[ProtoMember(10)] public int HealthLeech;

		[ProtoMember(11)] public float HealthLeechFactor;

		[ProtoMember(12)] public Dictionary<string, AbilityRule> Abilities;

		[ProtoMember(13)] public float AttackSpeedBonus;

		[ProtoMember(14)] public float MoveSpeedBonus;

		[ProtoMember(15)] public float DamageBonus;

		[ProtoMember(19)] public int ReflectMeleeDamage;

		[ProtoMember(23)] public List<string> BuffImmunities;

		[ProtoMember(24)] public float Lifetime;

		[ProtoMember(25)] public float MinimumHealth;

		[ProtoMember(26)] public float LeapHeight;

		[ProtoMember(28)] public Dictionary<string, AIRule> AI;

		[ProtoMember(30)] public int InitialRechargeTime { get; set; }

		[ProtoMember(31)] public int RechargeTime { get; set; }

		[ProtoMember(32)] public int MojoCost { get; set; }

		[ProtoMember(34)] public int Damage { get; set; }

		/// <summary>
		/// Always reads 0 and discards any value set; it has no ProtoMember, so it is never
		/// serialized.
		/// </summary>
		public int GemCost { get { return 0; } set { } }

		[ProtoMember(35)] public List<LevelUpgradeRule> Upgrades { get; set; }

		[ProtoMember(36)] public List<LevelStatRule> Stats { get; set; }

		[ProtoMember(37)] public List<TriggerRule> Triggers { get; set; }


		public void PostProcess() {
			// Runs the shared post-processing on the level itself before handling its two
			// dictionaries, each of which is passed with Index.
			PostProcessUtil.PostProcess(this);
			PostProcessUtil.PostProcessDictionaryName(Abilities, Index);
			PostProcessUtil.PostProcessDictionaryName(AI, Index);
		}

		public override string ToString() {
			return ToStringUtil.ToString(this);
		}

	}
}
