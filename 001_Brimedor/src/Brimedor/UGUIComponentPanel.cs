/*
 * Exposes the UGUIComponents builders on a Singleton panel by forwarding every call to one
 * serialized instance, so all created controls are tracked in that instance's item list and
 * DestroyItems removes them together. Adding controls never removes earlier ones, so a rebuild
 * calls DestroyItems first and then adds the controls again.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

namespace Brimedor
{
    /// <summary>
    /// A singleton panel whose controls are built in code from the prefabs of its components.
    /// </summary>
    public class UGUIComponentPanel<T> : Singleton<T> where T : class
    {
        [SerializeField]
        private UGUIComponents components = new UGUIComponents();

        public GameObject PopupPrefab
        {
            get { return components.PopupPrefab; }
        }

        public void DestroyItems()
        {
            components.DestroyItems();
        }

        /// <summary>
        /// Items made from a caller's own prefab are recorded like the built-in controls, so
        /// DestroyItems removes them too.
        /// </summary>
        public GameObject CreateItem(GameObject prefab)
        {
            return components.CreateItem(prefab);
        }

        public TItem CreateItem<TItem>(GameObject prefab) where TItem : Component
        {
            return components.CreateItem<TItem>(prefab);
        }

        public void UpdateLabelText(Component item, string key)
        {
            components.UpdateLabelText(item, key);
        }

        public Button AddButton(string key, string text, UnityAction action, bool interactable = true)
        {
            return components.AddButton(key, text, action, interactable);
        }

        /// <summary>
        /// Protected and virtual, unlike the other builders, so only subclasses add dropdowns and
        /// may change how they are built; PopupPrefab exposes the prefab it uses.
        /// </summary>
        protected virtual Dropdown AddDropdown(string labelKey, List<string> items, UnityAction<int> callback, string itemSelected)
        {
            return components.AddDropdown(labelKey, items, callback, itemSelected);
        }

        public InputField AddInput(string key, UnityAction<string> callback, string value, bool endEdit = false)
        {
            return components.AddInput(key, callback, value, endEdit);
        }

        public Slider AddSlider(string key, UnityAction<float> callback, float value, float min, float max)
        {
            return components.AddSlider(key, callback, value, min, max);
        }

        public Toggle AddToggle(string key, UnityAction<bool> callback, bool value)
        {
            return components.AddToggle(key, callback, value);
        }

        public Text AddLabel(string key, string value = null)
        {
            return components.AddLabel(key, value);
        }

        public void AddSeparator()
        {
            components.AddSeparator();
        }
    }
}
