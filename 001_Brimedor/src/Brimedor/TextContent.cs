using System;
using Polyglot;
using UnityEngine;

namespace Brimedor
{
    /// <summary>
    /// A content part showing one localized text, with the point a tap hand is placed at.
    /// </summary>
    [Serializable]
    public class TextContent : ContentPanel
    {
        [SerializeField]
        private LocalizedText text;

        [SerializeField]
        private Transform tapPoint;

        public Transform TapPoint
        {
            get { return tapPoint; }
        }

        public string Key
        {
            get { return text.Key; }
            set { text.Key = value; }
        }

        public void SetParameter(object parameter)
        {
            text.SetParameter(parameter);
        }

        public void SetParameters(params object[] parameters)
        {
            text.SetParameters(parameters);
        }
    }
}
