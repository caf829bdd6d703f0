// Stand-in for Polyglot.LocalizedText (Polyglot localization plug-in): sets the Text beside it to the
// text of its key, formatted with its parameters, and again whenever the language changes. Without a
// key, the Text's own text is taken as the key (PromoCodePopup sets it and sends OnLocalize).
using System;
using UnityEngine;
using UnityEngine.UI;

namespace Polyglot
{
    public class LocalizedText : MonoBehaviour, ILocalize
    {
        [SerializeField] private string key;

        private object[] parameters = new object[0];

        public string Key
        {
            get { return key; }
            set
            {
                key = value;
                OnLocalize();
            }
        }

        public void UpdateLayout(string newKey, params object[] newParameters)
        {
            parameters = newParameters;
            Key = newKey;
        }

        public void SetParameter(object parameter)
        {
            SetParameters(parameter);
        }

        public void SetParameters(params object[] newParameters)
        {
            parameters = newParameters;
            OnLocalize();
        }

        private void OnEnable()
        {
            Localization.Instance.AddOnLocalizeEvent(this);
        }

        private void OnDisable()
        {
            Localization.Instance.RemoveOnLocalizeEvent(this);
        }

        public void OnLocalize()
        {
            var text = GetComponent<Text>();
            var textKey = string.IsNullOrEmpty(key) && text != null ? text.text : key;
            if (text == null || string.IsNullOrEmpty(textKey))
            {
                return;
            }
            var localized = Localization.Get(textKey);
            try
            {
                text.text = parameters.Length == 0 ? localized : string.Format(localized, parameters);
            }
            catch (FormatException)
            {
                text.text = localized;
            }
        }
    }
}
