/*
 * Forwards each Add call to one serialized UGUIComponents, which instantiates the control's
 * prefab, sets its value and label, adds the callback and returns the control; this component
 * keeps no state of its own.
 */
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

namespace Brimedor
{
    /// <summary>
    /// A component whose controls are built in code from the prefabs of its components.
    /// </summary>
    public class UGUIComponentBehavior : BehaviourExt
    {
        /// <summary>
        /// Holds the content parent, the prefabs and the list of created items that every Add call
        /// below goes through.
        /// </summary>
        [SerializeField]
        private UGUIComponents components = new UGUIComponents();

        public Button AddButton(string key, string text, UnityAction action, bool interactable = true)
        {
            return components.AddButton(key, text, action, interactable);
        }

        public InputField AddInput(string key, UnityAction<string> callback, string value, bool endEdit = false)
        {
            return components.AddInput(key, callback, value, endEdit);
        }

        public Toggle AddToggle(string key, UnityAction<bool> callback, bool value)
        {
            return components.AddToggle(key, callback, value);
        }

        public Text AddLabel(string key, string value = null)
        {
            return components.AddLabel(key, value);
        }
    }
}
