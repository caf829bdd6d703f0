/*
 * Subclasses choose T and may override IsEqual and CreateFormat; setting Value or Format calls
 * UpdateLayout, which writes CreateFormat's result into the Text. With the default format {0}, a
 * Value of 42 shows 42.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

namespace Brimedor.UI
{
    /// <summary>
    /// A Text on the same object showing Value through Format; the text is rewritten only when the
    /// value or the format changes.
    /// </summary>
    public abstract class ValueLabel<T> : MonoBehaviour
    {
        [SerializeField]
        private string format = "{0}";

        [SerializeField]
        private T labelValue;

        private Text text;

        public T Value
        {
            get { return labelValue; }
            set
            {
                // An equal value leaves the text as it is; a value changed in the inspector shows
                // only after UpdateLayout runs.
                if (IsEqual(labelValue, value))
                {
                    return;
                }
                labelValue = value;
                UpdateLayout();
            }
        }

        public string Format
        {
            get { return format; }
            set
            {
                format = value;
                UpdateLayout();
            }
        }

        public GameObject GameObject
        {
            get { return gameObject; }
        }

        public void UpdateLayout()
        {
            // Looked up on first use and cached; with no Text nothing is written and the lookup
            // repeats next call.
            if (text == null)
            {
                text = GetComponent<Text>();
            }
            if (text != null)
            {
                text.text = CreateFormat();
            }
        }

        /// <summary>
        /// Unity calls Reset when the component is added or reset in the editor; only the format is
        /// restored.
        /// </summary>
        public virtual void Reset()
        {
            format = "{0}";
        }

        protected virtual bool IsEqual(T thisValue, T thatValue)
        {
            return EqualityComparer<T>.Default.Equals(thisValue, thatValue);
        }

        protected virtual string CreateFormat()
        {
            return string.Format(Format, Value);
        }
    }
}
