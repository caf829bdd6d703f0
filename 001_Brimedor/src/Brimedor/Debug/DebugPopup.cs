/*
 * The debug popup, a state dialog that holds the debug tabs. It also serves as a static reflection
 * gateway to DebugSettings properties by name. Start waits for the base start, then for Rules,
 * then for GameProgress before it registers the tabs. Opening or toggling goes through the state
 * machine and reselects the remembered tab.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;
using JetBrains.Annotations;
using Brimedor.StateMachine;
using UnityEngine;
using UnityEngine.SceneManagement;


namespace Brimedor.Debug {
	public class DebugPopup : StateDialogSingleton<DebugPopup> {
		[SerializeField] private Brimedor.StateMachine.StateDesc offState;
		[SerializeField] private RectTransform background;
		[SerializeField] private List<GameObject> tabs;			// Children need Tab Indexes
		[SerializeField] private TabController tabController;

		private static Type settingsType;
		[NonSerialized] private TabIndex selectedTab = TabIndex.Village;
		private static Dictionary<string, PropertyInfo> settings = new Dictionary<string, PropertyInfo>();

		public enum TabIndex {
			NoChange = -1,
			Village,
			Game,
			Cheats,
			Campaign,
			Offers,
			Log,
			Console,
			Tutorial,
			Server,
			Analytics
		}

		/// <summary>
		/// The setter ignores NoChange, so passing NoChange anywhere keeps the previously selected
		/// tab.
		/// </summary>
		public TabIndex SelectedTab {
			get { return selectedTab; }
			set {
				if (value != TabIndex.NoChange)
					selectedTab = value;
			}
		}

		[UsedImplicitly]
		public override IEnumerator Start() {
			yield return StartCoroutine(base.Start());
			while (!Rules.IsLoaded) yield return null;
			yield return StartCoroutine(AddTabs());
		}

		protected override void Initialize() {
			base.Initialize();
			if (settingsType == null)
				settingsType = typeof (DebugSettings);
		}

		protected override void Open() {
			Open(() => Select(SelectedTab));
		}

		private IEnumerator AddTabs() {
			while (!GameProgress.IsLoaded) yield return null;

			for (var i = 0; i < tabs.Count; i++) {
				var tab = tabs[i];
				// Labels come from list order, so the first tab reads "(F1) <name>". Select casts
				// TabIndex to int as the controller index, so the list order must follow the enum
				// (Village = 0).
				tabController.AddTab("(F" + (i + 1) + ") " + tab.name, tab);
			}
		}

		/// <summary>
		/// Deactivating a tab leaves SelectedTab unchanged; only activation records the new index.
		/// </summary>
		private void OnTabClicked(TabIndex index, bool arg0, GameObject tab) {
			UnityEngine.Debug.Log ("OnTabClicked: " + index + " tab: " + tab + " : " + arg0, tab);
			tab.SetActive(arg0);
			if (arg0)
				SelectedTab = index;
		}

		public void SelectTab(TabIndex tab) {
			if (tab != TabIndex.NoChange) {
				SelectedTab = tab;
				Select(tab);
			}
		}

		private void Select(TabIndex tabOverride) {
			if (tabOverride != TabIndex.NoChange)
				tabController.SelectTab((int) tabOverride);
		}

		/// <summary>
		/// Looks up the named public property on DebugSettings once and caches the PropertyInfo in
		/// the static dictionary for later calls. It also sets settingsType itself, so it works
		/// before any popup has run Initialize.
		/// </summary>
		public static PropertyInfo InitializeValue(string settingName) {
			var property = settings.TryGetValue(settingName);
			if (property == null) {
				if (settingsType == null)
					settingsType = typeof (DebugSettings);

				property = settingsType.GetProperty(settingName);
				settings.Add(settingName, property);
			}
			return property;
		}

		/// <summary>
		/// T must be the property's exact type, because the boxed value is cast straight to T. For
		/// example, reading a bool setting as int throws InvalidCastException.
		/// </summary>
		public static T GetValue<T>(string settingName) {
			var property = InitializeValue(settingName);
			var value = (T) property.GetValue(Singleton<DebugSettings>.Instance, null);
			return value;
		}

		public static void SetValue<T>(string settingName, T value) {
			var property = InitializeValue(settingName);
			property.SetValue(Singleton<DebugSettings>.Instance, value, null);
		}

		/// <summary>
		/// The tab is recorded first, so that when the popup opens, the Select callback in Open
		/// picks this tab. If the popup is already open, the call moves to offState instead.
		/// </summary>
		public void Toggle(TabIndex tabIndex) {
			SelectedTab = tabIndex;

			if (IsOpen)
				FSMService.Go(Scene.State.FSM, offState);
			else
				FSMService.Go(Scene.State);
		}

		public void ToggleOff() {
			FSMService.Go(Scene.State.FSM, offState);
		}
	}
}
