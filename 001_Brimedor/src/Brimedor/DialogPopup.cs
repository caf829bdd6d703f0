/*
 * Shows a modal dialog whose texts and callbacks come from the static Context, which callers must
 * fill before the dialog opens, because Open reads it right after the base open step. A
 * DialogPopupContext either looks up its strings by Polyglot localization keys or takes finished
 * texts through OpenLocalized. Initialize copies those texts to the labels, hides the cancel
 * button when no cancel text is given, and stores both callbacks for the OK and cancel button
 * handlers to invoke later.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Events;

namespace Brimedor
{
    public class DialogPopup : StateDialogSingleton<DialogPopup>
    {
        [SerializeField]
        private Text titleLabel;

        [SerializeField]
        private GameObject descriptionContent;

        [SerializeField]
        private Text descriptionLabel;

        [SerializeField]
        private Text okButtonLabel;

        [SerializeField]
        private GameObject okButton;

        [SerializeField]
        private Text cancelButtonLabel;

        [SerializeField]
        private GameObject cancelButton;

        private UnityAction confirmAction;

        private UnityAction cancelAction;

        /// <summary>
        /// Shared by every opening of the popup and read on each Open without being cleared, so
        /// callers replace it before each open to avoid reusing the last dialog's texts.
        /// </summary>
        public static DialogPopupContext Context { get; set; }

        protected override void Open()
        {
            base.Open();
            Initialize(Context);
        }

        private void Initialize(DialogPopupContext context)
        {
            this.titleLabel.text = context.Title;

            this.descriptionLabel.text = context.Description;

            this.okButtonLabel.text = context.OkButton;

            this.cancelButtonLabel.text = context.CancelButton;

            this.descriptionContent.SetActive(true);

            this.okButton.SetActive(true);

            // A null or empty cancel text hides the cancel button and leaves a single-button
            // dialog; the OK button and description are always shown.
            this.cancelButton.SetActive(!string.IsNullOrEmpty(context.CancelButton));

            this.confirmAction = context.OkButtonAction;

            this.cancelAction = context.CancelButtonAction;
        }

        #region Actions

        /// <summary>
        /// Runs only the stored cancel callback; when none was given the press does nothing, and
        /// the same holds for OkButton.
        /// </summary>
        public void CancelButton()
        {
            if ( cancelAction != null )
            {
                cancelAction.Invoke();
            }
        }

        public void OkButton()
        {
            if ( confirmAction != null )
            {
                confirmAction.Invoke();
            }
        }

        #endregion Actions

        public class DialogPopupContext
        {
            public string Title;

            public string Description;

            public string OkButton;

            public UnityAction OkButtonAction;

            public string CancelButton;

            public UnityAction CancelButtonAction;

            public DialogPopupContext()
            {
            }

            /// <summary>
            /// A null cancelButtonKey skips the lookup and leaves CancelButton null, so the popup
            /// hides its cancel button; the title, description and OK keys are always looked up.
            /// </summary>
            public DialogPopupContext(
                string titleKey, string descriptionKey, string okButtonKey,
                UnityAction okButtonAction = null,
                string cancelButtonKey = null, UnityAction cancelButtonAction = null)
            {
                OpenLocalized(
                    Polyglot.Localization.Get(titleKey),
                    Polyglot.Localization.Get(descriptionKey),
                    Polyglot.Localization.Get(okButtonKey),
                    okButtonAction,
                    cancelButtonKey != null ? Polyglot.Localization.Get(cancelButtonKey) : null,
                    cancelButtonAction);
            }

            /// <summary>
            /// Only assigns the given texts and callbacks to the fields; nothing is looked up or
            /// shown here.
            /// </summary>
            public void OpenLocalized(string titleText, string descriptionText, string okButtonText,
                UnityAction okButtonAction = null, string cancelButtonText = null, UnityAction cancelButtonAction = null)
            {
                this.Title = titleText;

                this.Description = descriptionText;

                this.OkButton = okButtonText;

                this.OkButtonAction = okButtonAction;

                this.CancelButton = cancelButtonText;

                this.CancelButtonAction = cancelButtonAction;
            }
        }
    }
}
