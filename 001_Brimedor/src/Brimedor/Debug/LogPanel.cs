/*
 * Builds a debug panel that lets each logging category's level be changed at runtime.
 * CreateComponents snapshots the category keys and the Log.Level names, puts an "Invalid" entry at
 * index 0, then creates one global toggle plus one dropdown per category. Each dropdown's selected
 * index is therefore the level value plus one, and UpdateDropDown subtracts that offset before
 * passing the level to Log.Instance.UpdateCategory.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

namespace Brimedor.Debug
{
    public class LogPanel : AbstractDebugComponentPanel<LogPanel>
    {
        private readonly List<Dropdown> dropdowns = new List<Dropdown>();
        private List<string> categoryKeys = new List<string>();
        private List<string> logLevelNames = new List<string>();

        protected override void CreateComponents()
        {
            categoryKeys = Log.Instance.LogLevels.Keys.ToList();
            logLevelNames = System.Enum.GetNames(typeof(Log.Level)).ToList();
            logLevelNames.Insert(0, "Invalid");
            CreateAllDropdowns();
        }

        private void CreateAllDropdowns()
        {
            AddToggle("Log Everything", (toggle) => { Log.LogEverything = toggle; }, Log.LogEverything);

            for (int i = 0; i < categoryKeys.Count; i++)
            {
                // Copied on each iteration so every callback keeps its own category index instead
                // of sharing the loop variable.
                int contentID = i;
                dropdowns.Add(AddDropdown(categoryKeys[i], logLevelNames, (j) => UpdateDropDown(j, contentID), categoryKeys[i]));
            }
        }

        private void UpdateDropDown(int dropdownID, int contentID)
        {
            // Index 1 maps back to level value 0, and picking "Invalid" at index 0 passes value
            // -1.
            Log.Instance.UpdateCategory(Log.Instance.LogLevels[categoryKeys[contentID]], (Log.Level)dropdownID-1);
        }

        protected override Dropdown AddDropdown(string labelKey, List<string> items, UnityAction<int> callback, string itemSelected)
        {
            var dropdown = CreateItem<Dropdown>(PopupPrefab);
            if (dropdown != null)
            {
                for (int i = 0; i < items.Count; i++) 
                {
                    dropdown.options.Add(new Dropdown.OptionData { text = items[i] });
                }

                // The "Invalid" entry at index 0 shifts every level up one slot.
                dropdown.value = (int)Log.Instance.LogLevels[itemSelected].Level + 1;
                dropdown.captionText.text = Log.Instance.LogLevels[itemSelected].Level.ToString();

                dropdown.onValueChanged.AddListener(callback);
                UpdateLabelText(dropdown, labelKey);
            }
            else
            {
                // When this fails, null is returned, and CreateAllDropdowns still adds it to
                // dropdowns.
                Log.WarnNullRef("GUI", "Could not find Dropdown on " + PopupPrefab, PopupPrefab);
            }

            return dropdown;
        }
    }
}
