/*
 * Panel that binds a button callback and, while it is active, names the upgrade and the level that
 * are required.
 */
using Polyglot;
using TrollsModel.Rules;
using UnityEngine;
using UnityEngine.Events;

namespace Brimedor.Village.UI
{
    [System.Serializable]
    public class ShowRequiredBarContent : ContentPanel
    {
        public ShowRequiredBarContent() {}
        [SerializeField] private LocalizedText text;
        [SerializeField] private ButtonContent button;

        private void SetListener(UnityAction onShow)
        {
            button.SetListener(onShow);
        }

        public void UpdateLayout(RequiredUpgrade required, UnityAction onShow)
        {
            SetListener(onShow);
            // The listener is always set. The text parameters, the localized upgrade name and the
            // required level, are filled only when the panel is active.
            if (IsActive)
            {
                text.SetParameters(Localization.Get(required.Upgrade.NameLocalizationKey), required.Level);
            }
        }
    }
}
