/*
 * A singleton state dialog that holds a serialized settings panel; opening it hands the panel's
 * UpdateLayout method to the base Open overload as a callback.
 */
using Brimedor;
using UnityEngine;
using UnityEngine.Events;

namespace Brimedor
{
    public class SettingsPopup : StateDialogSingleton<SettingsPopup>
    {
        [SerializeField]
        private SettingsPanel settingsPanel;

        public SettingsPanel SettingsPanel
        {
            get
            {
                return settingsPanel;
            }
            set
            {
                settingsPanel = value;
            }
        }

        protected override void Open()
        {
            Open(new UnityAction(SettingsPanel.UpdateLayout));
        }
    }
}
