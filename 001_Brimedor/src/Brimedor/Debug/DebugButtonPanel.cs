/*
 * Debug toolbar that waits until GameProgress and Rules have loaded, shows or hides itself from
 * DebugSettings.DebugButtons, and then listens for rule changes and main state machine
 * transitions. Each transition updates the Playing, ArmySelection and Village flags and the tab
 * the Debug button opens. A flag that actually changes, or any rule change, rebuilds the widgets
 * from scratch. While playing, the rebuilt panel offers a Viking spawn dropdown and level override
 * inputs; during army selection it offers a reset button.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using JetBrains.Annotations;
using Brimedor.Army;
using Brimedor.StateMachine;
using TrollsModel.Rules;
using UnityEngine;
using UnityEngine.UI;

namespace Brimedor.Debug
{
	public class DebugButtonPanel : UGUIComponentPanel<DebugButtonPanel>
	{
		[SerializeField] private FSMDesc mainFSM;
        [SerializeField] private FSMState playFSM;
		[SerializeField] private GameObject content;
        [SerializeField] private int debugSpawnY = 2;

        /// <summary>
        /// Entry 0 is the "Add Viking" placeholder. The other entries are Viking unit rule names
        /// with their first six characters removed, so "VikingArcher" is shown as "Archer", and
        /// CreateViking adds "Viking" back before the lookup.
        /// </summary>
        private List<string> templateNames;

		private bool playing;
		private Dropdown vikingDropdown;
		/// <summary>
		/// Set in OnStateChanged and handed to DebugPopup.Toggle when the Debug button is pressed.
		/// </summary>
		private DebugPopup.TabIndex tabOverride;
        private bool armySelection;
        private bool village;

		public bool Playing
		{
			get { return playing; }
			// The layout is rebuilt only on a real change, so repeated events for the same state
			// do not recreate every widget.
			set
			{
                if(value != playing)
                {
                    playing = value;
                    UpdateLayout();
                }
			}
		}

        public bool ArmySelection
		{
			get { return armySelection; }
			set
            {
                if (value != armySelection)
                {
                    armySelection = value;
                    UpdateLayout();
                }
            }
		}

        public bool Village
		{
			get { return village; }
			set
            {
                if (value != village)
                {
                    village = value;
                    UpdateLayout();
                }
            }
		}

        private void OnRulesChanged()
        {
            UpdateLayout();
        }

        [UsedImplicitly]
		public IEnumerator Start()
		{
            while (!GameProgress.IsLoaded)
            {
                yield return null;
            }

            while (!Rules.IsLoaded)
            {
                yield return null;
            }

			if (Singleton<DebugSettings>.Instance.DebugButtons)
			{
				Show();
			}
			else
			{
				Hide();
			}

            Rules.AddRulesChangedListener(OnRulesChanged, true);
			FSMService.AddStateChangedListener(OnStateChanged, mainFSM);
		}

        protected override void OnDestroy()
        {
            Rules.DeregisterRulesChangedListener(OnRulesChanged);
            base.OnDestroy();
        }

        /// <summary>
        /// Destroys all current items and adds them again, so each call reflects the current flags
        /// and the current rules.
        /// </summary>
        private void UpdateLayout()
        {
            DestroyItems();

            AddButton(string.Empty, "Debug (F1)", () =>
            {
                Singleton<DebugPopup>.Instance.Toggle(tabOverride);
            }, true);

            if (Playing)
            {
                // The list is rebuilt on every layout pass, so a rules change also refreshes the
                // dropdown entries.
                templateNames = Rules.Units.Values.Where(rule => rule.Side == TrollsModel.Rules.UnitSide.Vikings).Select(rule => rule.Name).ToList();
                for (int i = 0; i < templateNames.Count; i++)
                {
                    var name = templateNames[i];
                    // Removes the first six characters whatever they are; CreateViking relies on
                    // prefixing exactly "Viking" to get the rule name back.
                    templateNames[i] = name.Remove(0, "Viking".Length);
                }

                // The placeholder at index 0 makes choosing it a no-op and gives the dropdown a
                // neutral value to return to.
                templateNames.Insert(0, "Add Viking");
                vikingDropdown = AddDropdown(null, templateNames, CreateViking, templateNames[0]);
                AddInput("Viking lvl", OnVikingLevelChanged, Singleton<DebugSettings>.Instance.OverrideVikingLevel.ToString(), true);
                AddInput("Troll lvl", OnTrollLevelChanged, Singleton<DebugSettings>.Instance.OverrideTrollLevel.ToString(), true);
            }

            if (ArmySelection)
            {
                AddButton(null, "Reset Selection", ClearArmySelection, true);
            }
        }

        /// <summary>
        /// int.Parse throws on empty, non-numeric or out-of-range text; the catch swallows it, so
        /// "abc" leaves the previous override level in place.
        /// </summary>
        private void OnVikingLevelChanged(string vikingLevel)
        {
            try
            {
                int vikingLevelInt = int.Parse(vikingLevel);

                Singleton<DebugSettings>.Instance.OverrideVikingLevel = vikingLevelInt;
            }
            catch (Exception e)
            {
                // Ignore invalid exceptions
            }
        }

        /// <summary>
        /// Same parsing rule as the Viking input: invalid text keeps the old troll level.
        /// </summary>
        private void OnTrollLevelChanged(string trollLevel)
        {
            try
            {
                int trollLevelInt = int.Parse(trollLevel);

                Singleton<DebugSettings>.Instance.OverrideTrollLevel = trollLevelInt;
            }
            catch (Exception e)
            {
                // Ignore invalid exceptions
            }
        }

        private void ClearArmySelection()
        {
            ArmyService.DebugReset();
        }

        /// <summary>
        /// Spawns the chosen Viking on row debugSpawnY at the override level. It then resets the
        /// dropdown to 0 so the same entry can be picked again; if that reset fires the callback,
        /// the index check ignores it.
        /// </summary>
        private void CreateViking(int index)
        {
            if (index != 0)
            {
                var templateName = "Viking" + templateNames[index];

                Stage.Instance.AddViking(Rules.Units.TryGetValue(templateName), debugSpawnY, Singleton<DebugSettings>.Instance.OverrideVikingLevel);

                vikingDropdown.value = 0;
            }
        }

		/// <summary>
		/// Playing follows playFSM for any machine that matches its FSM; the tab, ArmySelection and
		/// Village flags react only to mainFSM. States are matched by the string names "Village"
		/// and "ArmySelection".
		/// </summary>
		private void OnStateChanged(FSMDesc fsm, StateDesc toState)
		{
            if (fsm == playFSM.FSM)
            {
                Playing = playFSM.Is(fsm, toState);
            }

			if (fsm != mainFSM)
				return;

			// Village opens the Village tab, the play state opens the Game tab, and any other
			// state leaves the popup's tab unchanged.
			if (toState.Name == "Village")
			{
				tabOverride = DebugPopup.TabIndex.Village;
			}
			else if(toState == playFSM.State)
			{
                tabOverride = DebugPopup.TabIndex.Game;
			}
			else
			{
				tabOverride = DebugPopup.TabIndex.NoChange;
			}

			ArmySelection = toState.Name == "ArmySelection";
			Village = toState.Name == "Village";
		}

		private void Show()
		{
			content.SetActive(true);
		}

		private void Hide()
		{
			content.SetActive(false);
		}

		/// <summary>
		/// Saves the new visibility to DebugSettings.DebugButtons, which Start reads to decide
		/// between Show and Hide.
		/// </summary>
		public void Toggle()
		{
			if (content.activeSelf)
			{
				Singleton<DebugSettings>.Instance.DebugButtons = false;
				Hide();
			}
			else
			{
                Singleton<DebugSettings>.Instance.DebugButtons = true;
				Show();
			}
		}
	}
}
