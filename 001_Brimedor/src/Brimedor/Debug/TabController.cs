using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;
using System.Collections.Generic;

namespace Brimedor.Debug
{
    /// <summary>
    /// Builds toggle buttons in a shared group, each showing or hiding its tab object.
    /// </summary>
    public class TabController : MonoBehaviour
    {
        [SerializeField] private GameObject tabButton;
        [SerializeField] private LayoutGroup layout;
        [SerializeField] private ToggleGroup group;
        private Toggle defaultToggle;
        private readonly List<Toggle> toggles = new List<Toggle>();

        /// <summary>
        /// Adds a tab to the UI.
        /// When a tab is added it's associated gameObject should be put into inactive state.
        /// </summary>
        ///
        /// <param name="label">The label of the tab button.</param>
        /// <param name="tab">The tab gameObject.</param>
        public void AddTab(string label, GameObject tab)
        {
            var tabButtonObj = TransformHelper.InstantiateChild(layout.transform, tabButton);
            // The parent is set again without keeping world position so the layout group controls
            // placement.
            tabButtonObj.transform.SetParent(layout.transform, false);
            var tabToggle = tabButtonObj.GetComponent<Toggle>();
            group.RegisterToggle(tabToggle);
            tabToggle.group = group;
            
            // The tab's visibility follows its toggle, so a tab added while active stays visible
            // until a toggle changes.
            tabToggle.onValueChanged.AddListener(arg0 => tab.SetActive(arg0));

            // Prefers a localized label that treats the text as a key; falls back to showing plain
            // text as is.
            var text = TransformHelper.FindComponent<Polyglot.LocalizedText>(tabButtonObj.transform, "Label");
            if (text != null)
            {
                text.Key = label;
            }
            else
            {
                var backupText = TransformHelper.FindComponent<Text>(tabButtonObj.transform, "Label");
                if (backupText != null)
                {
                    backupText.text = label;
                }
            }

            toggles.Add(tabToggle);
        }

        /// <summary>
        /// Select the new active tab in the UI.
        /// </summary>
        ///
        /// <param name="toggle">The toggle that is selected, that has the label and tab gameObject associated with it.</param>
        private void SelectTab(Toggle toggle)
        {
            if (toggle == null)
            {
                Log.ErrorNullRef("Tab", "toggle", this);
                return;
            }

            // Switching off then on fires onValueChanged even when this toggle is already
            // selected, so its tab becomes active.
            toggle.isOn = false;
            toggle.isOn = true;

            group.NotifyToggleOn(toggle);
        }

        /// <summary>
        /// Selects the tab at the given index. The indexes follow the order in which the tabs were added.
        /// </summary>
        /// <param name="i">The index in the array of all toggles for the buttons. All the buttons will be registered when you call AddTab().</param>
        public void SelectTab(int i)
        {
            // Indices outside the range are ignored silently.
            if (i >= 0 && i < toggles.Count)
            {
                SelectTab(toggles[i]);
            }
        }
    }
}
