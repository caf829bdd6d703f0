/*
 * Serializable value holder for one shadow-like effect: whether it is wanted, its colour and its
 * offset.
 */
using System;
using UnityEngine;
using UnityEngine.Serialization;

namespace Brimedor.Style
{
    [Serializable]
    public class ShadowSetting
    {
        #region FIELDS

        /// <summary>
        /// Data saved under the field name Required still loads into this flag.
        /// </summary>
        [SerializeField, FormerlySerializedAs("Required")] private bool enabled;
        /// <summary>
        /// Default colour is black at half opacity.
        /// </summary>
        [SerializeField] private Color color = new Color(0f, 0f, 0f, 0.5f);
        /// <summary>
        /// Default offset is one unit right and one unit down.
        /// </summary>
        [SerializeField] private Vector2 distance = new Vector2(1f, -1f);

        #endregion

        #region PROPERTIES

        public bool Enabled
        {
            get { return this.enabled; }
            set { this.enabled = value; }
        }

        public Color Color
        {
            get { return this.color; }
            set { this.color = value; }
        }

        public Vector2 Distance
        {
            get { return this.distance; }
            set { this.distance = value; }
        }

        #endregion
    }
}
