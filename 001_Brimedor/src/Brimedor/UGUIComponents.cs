/*
 * Every builder goes through CreateItem, which instantiates the prefab under content and records
 * the new object, then finds the control component on it or its children. Each builder then sets
 * the control's state, adds the callback, applies the label through UpdateLabelText and returns
 * the control for further changes.
 */
using System;
using System.Collections.Generic;
using Polyglot;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;
using Object = UnityEngine.Object;

namespace Brimedor
{
    /// <summary>
    /// Builds a list of controls from prefabs under one content parent. Each control may have a
    /// "Label" child (localized when it has a LocalizedText) and a "Text" child for its text.
    /// Values are set before the callbacks are added, so building a control never calls them.
    /// </summary>
    [Serializable]
    public class UGUIComponents
    {
        [SerializeField] private Transform content;
        [SerializeField] private GameObject buttonPrefab;
        [SerializeField] private GameObject popupPrefab;
        [SerializeField] private GameObject inputPrefab;
        [SerializeField] private GameObject sliderPrefab;
        [SerializeField] private GameObject togglePrefab;
        [SerializeField] private GameObject labelPrefab;
        [SerializeField] private GameObject separatorPrefab;

        /// <summary>
        /// Root objects of the created controls in creation order; only DestroyItems empties it.
        /// </summary>
        private readonly List<GameObject> items = new List<GameObject>();

        public GameObject PopupPrefab
        {
            get { return popupPrefab; }
        }

        public GameObject CreateItem(GameObject prefab)
        {
            var item = TransformHelper.InstantiateChild(content, prefab);
            items.Add(item);
            return item;
        }

        public T CreateItem<T>(GameObject prefab) where T : Component
        {
            // Searches the object itself before its children and includes inactive children, so a
            // control on a disabled child is still found; with no such component the result is
            // null.
            return CreateItem(prefab).GetComponentInChildren<T>(true);
        }

        public void DestroyItems()
        {
            foreach (var item in items)
            {
                // Object.Destroy takes effect at the end of the frame, so the objects stay in the
                // hierarchy until then although the list is already empty.
                Object.Destroy(item);
            }
            items.Clear();
        }

        /// <summary>
        /// An empty key hides the label.
        /// </summary>
        public void UpdateLabelText(Component item, string key)
        {
            var label = item.transform.Find("Label");
            if (label == null)
            {
                return;
            }
            label.gameObject.SetActive(!string.IsNullOrEmpty(key));
            var localized = label.GetComponent<LocalizedText>();
            if (localized != null)
            {
                // A LocalizedText takes precedence and receives the key, so the label shows its
                // translation; a plain Text shows the key as literal text.
                localized.Key = key;
            }
            else if (label.GetComponent<Text>() != null)
            {
                label.GetComponent<Text>().text = key;
            }
        }

        public Button AddButton(string key, string text, UnityAction action, bool interactable = true)
        {
            var button = CreateItem<Button>(buttonPrefab);
            button.interactable = interactable;
            SetText(button, text);
            button.onClick.AddListener(action);
            UpdateLabelText(button, key);
            return button;
        }

        /// <summary>
        /// Selects the item named selected, the first when none is.
        /// </summary>
        public Dropdown AddDropdown(string key, List<string> options, UnityAction<int> callback, string selected)
        {
            var dropdown = CreateItem<Dropdown>(popupPrefab);
            foreach (var option in options)
            {
                dropdown.options.Add(new Dropdown.OptionData { text = option });
            }
            // IndexOf gives -1 when selected is null or not listed, and Max turns that into 0:
            // with options Low and High and selected Mid, Low is shown.
            dropdown.value = Mathf.Max(0, options.IndexOf(selected));
            // A new dropdown's value may already be 0, and assigning an unchanged value does not
            // redraw the caption, so the caption is refreshed to match the added options.
            dropdown.RefreshShownValue();
            dropdown.onValueChanged.AddListener(callback);
            UpdateLabelText(dropdown, key);
            return dropdown;
        }

        /// <summary>
        /// The callback gets the text when editing ends, or on every change unless endEdit is set.
        /// </summary>
        public InputField AddInput(string key, UnityAction<string> callback, string value, bool endEdit = false)
        {
            var input = CreateItem<InputField>(inputPrefab);
            input.text = value;
            if (callback != null)
            {
                if (endEdit)
                {
                    input.onEndEdit.AddListener(callback);
                }
                else
                {
                    input.onValueChanged.AddListener(callback);
                }
            }
            UpdateLabelText(input, key);
            return input;
        }

        public Slider AddSlider(string key, UnityAction<float> callback, float value, float min, float max)
        {
            var slider = CreateItem<Slider>(sliderPrefab);
            // The range is set before the value because the slider clamps its value into the
            // range: with a prefab range of 0 to 1, assigning 5 first would keep 1.
            slider.minValue = min;
            slider.maxValue = max;
            slider.value = value;
            slider.onValueChanged.AddListener(callback);
            UpdateLabelText(slider, key);
            return slider;
        }

        public Toggle AddToggle(string key, UnityAction<bool> callback, bool value)
        {
            var toggle = CreateItem<Toggle>(togglePrefab);
            toggle.isOn = value;
            if (callback != null)
            {
                toggle.onValueChanged.AddListener(callback);
            }
            UpdateLabelText(toggle, key);
            return toggle;
        }

        public Text AddLabel(string key, string value = null)
        {
            // A label has no control component, so its root transform is used; the Label child
            // gets key, the Text child gets value, and that Text is returned.
            var label = CreateItem(labelPrefab).transform;
            UpdateLabelText(label, key);
            return SetText(label, value);
        }

        public void AddSeparator()
        {
            CreateItem(separatorPrefab);
        }

        private static Text SetText(Component item, string value)
        {
            // When no Text is found nothing is written and null is returned, so AddButton accepts
            // a prefab without one.
            var text = item.transform.FindComponent<Text>("Text");
            if (text != null)
            {
                text.text = value;
            }
            return text;
        }
    }
}
