/*
 * Drives the in-game overlay: it shows the level title panel whenever its state machine enters the
 * watched state, plays the wave warning, spawns floating heal, damage, shield and mojo numbers,
 * and keeps one healthbar per unit. Numbers and healthbars are taken from PoolService under the
 * shared parent and handed back with the same prefab. Numbers go back on a coroutine after their
 * fade time, and healthbars go back when RemoveUnit is called. The healthbars dictionary links
 * each unit to its pooled object, so AddUnit and RemoveUnit must be paired for each unit.
 */
using System.Collections;
using System.Collections.Generic;
using TrollsModel;
using Brimedor.StateMachine;
using Brimedor.Tutorial;
using UnityEngine;

namespace Brimedor {
	public class GameOverlay : ServiceSingleton<GameOverlay> {
		// Level title
		#pragma warning disable
		[SerializeField]
		private GameObject levelTitleContent;
		[SerializeField]
		private Polyglot.LocalizedText levelTitleText;
		[SerializeField]
		private FSMStates levelTitleStates;
		[SerializeField]
		private Animator waveWarning;

		// Digits and healthbars
		[SerializeField]
		private GameObject healthbarPrefab;
		[SerializeField]
		private GameObject damageNumberPrefab;
		[SerializeField]
		private GameObject mojoNumberPrefab;
		[SerializeField]
		private Transform parent;
		[SerializeField]
		private Color healNumberColor = Color.green;
		[SerializeField]
		private Color vikingDamageColor = Color.yellow;
		[SerializeField]
		private Color trollDamageColor = Color.red;
		[SerializeField]
		private Color shieldDamageColor = Color.white;
		[SerializeField]
		private Color mojoNumberColor = Color.magenta;
		[SerializeField]
		private Color spellColor = Color.cyan;
		#pragma warning restore
		private Dictionary<Unit, GameObject> healthbars = new Dictionary<Unit, GameObject>();

		protected override void InitializeService() {
			// Subscribes once when the service starts; OnStateChanged still checks that the change
			// belongs to levelTitleStates' machine before acting.
			FSMService.AddStateChangedListener(OnStateChanged, levelTitleStates.FSM);
		}

		public void PlayWaveWarning()
		{
			waveWarning.Play("Open");
		}

		private void OnStateChanged(FSMDesc fsm, StateDesc state) {
			if (levelTitleStates.FSM == fsm) {
				// The title is visible only while the machine is in a state matched by
				// levelTitleStates, and is hidden on any other change of that machine; the text is
				// refreshed each time it turns on.
				var on = levelTitleStates.Is(fsm, state);
				levelTitleContent.SetActive(on);
				if (on) {
					Levels.UpdateLevelTitle(Stage.Instance.LevelRule, levelTitleText);
				}
			}
		}

		// Healing numbers
		public void CreateHealNumber(Unit target, int number) {
			if (!LocalSettings.Instance.DamageNumbers) {
				return;
			}
			if (number == 0) {
				return;
			}
			CreateNumber(target.DamageNumberPoint.position, number, healNumberColor, 1, damageNumberPrefab);
		}

		// Damage numbers
		public void CreateDamageNumber(IEffectSource source, Unit target, int number) {
			if (!LocalSettings.Instance.DamageNumbers) {
				return;
			}
			if (number == 0) {
				return;
			}
			// Colour priority is troll red by default, then yellow for a Viking target, then cyan
			// whenever the source is SpellService.Source, which overrides both; e.g. a spell
			// hitting a Viking gives cyan with multiplier 1.
			var color = trollDamageColor;
			var viking = target is Viking;
			if (viking) {
				color = vikingDamageColor;
			}
			if (source == SpellService.Source) {
				color = spellColor;
			}
			// Viking targets get +1 and all other targets get -1, so the two sides pass opposite
			// signs to VelocityMultiplier.
			CreateNumber(target.DamageNumberPoint.position, number, color, viking ? 1 : -1, damageNumberPrefab);
		}

		public void CreateShieldDamageNumber(Unit target, int number) {
			if (!LocalSettings.Instance.DamageNumbers) {
				return;
			}
			if (number == 0) {
				return;
			}
			var viking = target is Viking;
			CreateNumber(target.DamageNumberPoint.position, number, shieldDamageColor, viking ? 1 : -1, damageNumberPrefab);
		}

		public void CreateMojoNumber(Vector3 position, int number) {
			if (!LocalSettings.Instance.MojoNumbers) {
				return;
			}
			if (number == 0) {
				return;
			}
			CreateNumber(position, number, mojoNumberColor, -1, mojoNumberPrefab);
		}

		/// <summary>
		/// The public callers already filter out zero values and disabled settings, so this always
		/// spawns a digit, configures its AnimatedDigit, and schedules its return after FadeTime.
		/// </summary>
		private void CreateNumber(Vector3 position, int number, Color color, int velocityMultiplier, GameObject prefab) {
			var numberObject = PoolService.Get(prefab, parent, position, Quaternion.identity, Vector3.one);
			var numberComponent = numberObject.GetComponent<AnimatedDigit>();
			numberComponent.VelocityMultiplier = velocityMultiplier;
			numberComponent.Color = color;
			numberComponent.Number = number;
			numberComponent.Position = position;

			StartCoroutine(PutNumber(numberObject, numberComponent.FadeTime, prefab));
		}

		private IEnumerator PutNumber(GameObject number, float fadeTime, GameObject prefab) {
			yield return new WaitForSeconds(fadeTime);
			// Must use the same prefab key as the PoolService.Get call in CreateNumber.
			PoolService.Put(prefab, number);
		}

		// Healthbars
		public void AddUnit(Unit unit) {
			// Places the bar at the unit's position plus its HealthbarPoint offset, converted into
			// parent's local space; Dictionary.Add throws if the unit already has a bar.
			var healthbarObject = PoolService.Get(healthbarPrefab, parent, parent.InverseTransformPoint((Vector3)(unit.Position + (Vector2)unit.Settings.HealthbarPoint.position)), Quaternion.identity, Vector3.one);
			var healthbarComponent = healthbarObject.GetComponent<Healthbar>();
			healthbarComponent.Unit = unit;

			healthbars.Add(unit, healthbarObject);
		}

		public void RemoveUnit(Unit unit) {
			// If the lookup yields null for a unit without a bar, nothing is removed, so a
			// repeated RemoveUnit call does nothing.
			var healthbarObject = healthbars.TryGetValue(unit);
			if (healthbarObject != null) {
				healthbars.Remove(unit);
				PoolService.Put(healthbarPrefab, healthbarObject);
			}
		}
	}
}
