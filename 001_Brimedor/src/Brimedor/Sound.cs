/*
 * Central sound service that plays named audio items through AudioController and keeps category
 * volumes in step with LocalSettings. On initialization it waits for settings to load before
 * applying the Sfx and UI volumes. It also subscribes to upgrade collection, so each collected
 * upgrade plays the sound mapped to its rule's type. Setting SfxVolume or UIVolume stores the
 * value in LocalSettings and reapplies it to every category in the matching list. Named play
 * methods take an item name from serialized fields or the nested GUISounds and CollectSounds
 * groups and pass it to Play, which ignores empty names.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

namespace Brimedor
{
	public class Sound : ServiceSingleton<Sound>
	{
		[SerializeField]
		CollectSounds collect;
		[SerializeField]
		GUISounds gui;
		[SerializeField]
		[Audio(null, new string[0])]
		string unlockLevel;

		[Audio(null, new string[0])]
		[SerializeField]
		string selectLevel;

		[SerializeField]
		[Audio(null, new string[0])]
		string guideTalk;

		[SerializeField]
		[Audio(null, new string[0])]
		string guideClose;

		[SerializeField]
		AnimationCurve fadeOut;

		/// <summary>
		/// Searched by upgrade type in PlayOffCooldown; null entries are skipped by the lookup.
		/// </summary>
		[SerializeField, TwoColumnList("upgradeType", "audio")]
		List<UpgradeSound> offCooldown = new List<UpgradeSound>(5);

		/// <summary>
		/// Categories whose volume follows SfxVolume; adding a category name here puts it under the
		/// same setting.
		/// </summary>
		readonly List<string> sfxCategories = new List<string> { "Sfx" };
		readonly List<string> uiCategories = new List<string> { "UI" };

		public float SfxVolume
		{
			get { return LocalSettings.Instance.SfxVolume; }
			set { LocalSettings.Instance.SfxVolume = value; UpdateSfxSound(); }
		}

		public float UIVolume
		{
			get { return LocalSettings.Instance.UIVolume; }
			set { LocalSettings.Instance.UIVolume = value; UpdateUISound(); }
		}
		
		protected override void InitializeService()
		{
			// Volumes are first applied from OnSettingsLoaded, once the stored settings are
			// available.
			LocalSettings.Instance.ListenForSettingsLoaded(OnSettingsLoaded);
			Upgrades.UpgradeCollected += UpgradesOnUpgradeCollected;
		}

		void UpgradesOnUpgradeCollected(Upgrade upgrade)
		{
			// The upgrade's rule, not the upgrade itself, supplies the type that picks the sound.
			var upgradeRule = Upgrades.UpgradeRule(upgrade);
			PlayUpgradeCollected(upgradeRule.Type);
		}

		void OnSettingsLoaded()
		{
			UpdateSfxSound();
			UpdateUISound();
		}

		void UpdateSfxSound()
		{
			var volume = LocalSettings.Instance.SfxVolume;
			for (var i = 0; i < sfxCategories.Count; i++)
			{
				var sfxCategory = sfxCategories[i];
				AudioController.SetCategoryVolume(sfxCategory, volume);
			}
		}

		void UpdateUISound()
		{
			var volume = LocalSettings.Instance.UIVolume;
			for (var i = 0; i < uiCategories.Count; i++)
			{
				var uiCategory = uiCategories[i];
				AudioController.SetCategoryVolume(uiCategory, volume);
			}
		}

		public void Play(string audioItemName)
		{
			// Null or empty names, such as an unassigned serialized field, play nothing.
			if (!string.IsNullOrEmpty(audioItemName))
			{
				var audio = AudioController.Play(audioItemName);
			}
		}

		public void FadeOutAudioItem(string audioItemName)
		{
			if (!string.IsNullOrEmpty(audioItemName))
			{
				var item = AudioController.GetAudioItem(audioItemName);
				if (item != null)
				{
					// The item is faded along the serialized fadeOut curve; unknown names start no
					// coroutine.
					StartCoroutine(AnimateAudioVolume( item, fadeOut));
				}
			}
		}

		/// <summary>
		/// Samples the curve at elapsed seconds from 0 while time is at most 1. With frames of 0.3
		/// s, volumes are set at 0, 0.3, 0.6 and 0.9, and the loop ends at 1.2, so the last value
		/// written is curve(0.9).
		/// </summary>
		IEnumerator AnimateAudioVolume(AudioItem item, AnimationCurve curve)
		{
			var time = 0f;
			while (time <= 1)
			{
				item.Volume = curve.Evaluate(time);
				yield return null;
				time += Time.deltaTime;
			}
		}

		public void Stop(string audioItemName)
		{
			if (!string.IsNullOrEmpty(audioItemName))
			{
				var audio = AudioController.Stop(audioItemName);
			}
		}

		public void PlayUpgradeCollected(TrollsModel.Rules.UpgradeType type)
		{
			collect.Play(type);
		}

		public void PlayClick()
		{
			Play(gui.Click);
		}

		public void PlayOpenWindow()
		{
			Play(gui.OpenWindow);
		}
		
		public void PlayCloseWindow()
		{
			Play(gui.CloseWindow);
		}

		public void PlaySelect()
		{
			Play(gui.Select);
		}

		public void PlayGemPurchase()
		{
			Play(gui.PurchaseGems);
		}

		public void PlaySpendGems()
		{
			Play(gui.SpendGems);
		}

		public void PlayFightButton()
		{
			Play(gui.Fight);
		}

		public void PlayPlacementFailed()
		{
			Play(gui.PlacementFailed);
		}

		public void PlayPlacement()
		{
			Play(gui.Placement);
		}

		public void PlaySellTroll()
		{
			Play(gui.SellTroll);
		}

		public void PlayAchievementCollect()
		{
			collect.PlayAchievement();
		}

		public void PlayUnlockLevel()
		{
			Play(unlockLevel);
		}

		public void PlaySelectLevel()
		{
			Play(selectLevel);
		}

		public void PlayOffCooldown(TrollsModel.Rules.UpgradeType type)
		{
			// Same type lookup as CollectSounds.Play, but against the off-cooldown list; no match
			// plays nothing.
			var sound = offCooldown.FindFirstOrDefault(snd => snd != null && snd.UpgradeType == type);
			if (sound != null)
			{
				sound.Play();
			}
		}

		public void PlayGuide()
		{
			Play(guideTalk);
		}

		public void PlayCloseGuide()
		{
			Play(guideClose);
		}

		[Serializable]
		public class UpgradeSound
		{
			[SerializeField]
			TrollsModel.Rules.UpgradeType upgradeType;
			[SerializeField]
			string audio;
			public TrollsModel.Rules.UpgradeType UpgradeType
			{
				get { return upgradeType; } set { upgradeType = value; }
			}

			public string Audio
			{
				get { return audio; } set { audio = value; }
			}

			/// <summary>
			/// Goes through the singleton's Play, so an empty audio name here plays nothing.
			/// </summary>
			public void Play()
			{
				Sound.Instance.Play(Audio);
			}
		}

		[Serializable]
		public class CollectSounds
		{
			[SerializeField]
			[Audio(null, new string[0])]
			string achievement;
			[SerializeField, TwoColumnList("upgradeType", "audio")]
			List<UpgradeSound> upgradeComplete = new List<UpgradeSound>(5);

			public string Achievement
			{
				get { return achievement; }
				set { achievement = value; }
			}

			public void Play(TrollsModel.Rules.UpgradeType type)
			{
				// Entries are matched by upgrade type; null entries are skipped, and a type with
				// no entry plays nothing.
				var sound = upgradeComplete.FindFirstOrDefault(snd => snd != null && snd.UpgradeType == type);
				if (sound != null)
				{
					sound.Play();
				}
			}

			public void PlayAchievement()
			{
				Sound.Instance.Play(Achievement);
			}
		}
	}
}
