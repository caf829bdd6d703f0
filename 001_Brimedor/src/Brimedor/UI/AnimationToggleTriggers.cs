/*
 * Holds five trigger name strings, one each for the on, off, highlighted, pressed and disabled
 * states, each with a default. The class is Serializable and its private fields use
 * SerializeField, so Unity stores per-instance overrides set in the inspector. The properties read
 * and replace the names at runtime.
 */
using System;

using UnityEngine;
using UnityEngine.UI;

namespace Brimedor.UI
{
    [Serializable]
    public class AnimationToggleTriggers
    {
        /// <summary>
        /// A default applies only where no serialized value overrides it.
        /// </summary>
        [SerializeField]
        private string onTrigger = "On";

        [SerializeField]
        private string offTrigger = "Off";

        [SerializeField]
        private string highlightedTrigger = "Highlighted";

        [SerializeField]
        private string pressedTrigger = "Pressed";

        [SerializeField]
        private string disabledTrigger = "Disabled";

        public string OffTrigger
        {
            get { return this.offTrigger; }
            set { this.offTrigger = value; }
        }

        public string OnTrigger
        {
            get { return this.onTrigger; }
            set { this.onTrigger = value; }
        }

        public string HighlightedTrigger
        {
            get { return this.highlightedTrigger; }
            set { this.highlightedTrigger = value; }
        }

        public string PressedTrigger
        {
            get { return this.pressedTrigger; }
            set { this.pressedTrigger = value; }
        }

        public string DisabledTrigger
        {
            get { return this.disabledTrigger; }
            set { this.disabledTrigger = value; }
        }
    }
}
