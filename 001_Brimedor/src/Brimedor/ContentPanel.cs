using System;
using UnityEngine;

namespace Brimedor
{
    /// <summary>
    /// An optional part of a panel: a child object that is shown or hidden as a whole.
    /// </summary>
    [Serializable]
    public class ContentPanel
    {
        [SerializeField]
        private GameObject content;

        public GameObject Content
        {
            get { return content; }
            set { content = value; }
        }

        public Transform Transform
        {
            get { return content.transform; }
        }

        public bool HasContent
        {
            get { return content != null; }
        }

        public bool IsActive
        {
            get { return content != null && content.activeSelf; }
        }

        public void SetActive(bool active)
        {
            content.SetActive(active);
        }
    }
}
