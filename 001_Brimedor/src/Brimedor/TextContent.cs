using System;
using Polyglot;
using UnityEngine;

namespace Brimedor
{
    /// <summary>
    /// A content part showing one localized text.
    /// </summary>
    [Serializable]
    public class TextContent : ContentPanel
    {
        [SerializeField]
        private LocalizedText text;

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
