// Stand-in for UnityEngine.UI.ScrollRect (Unity engine): scrolls its content inside a viewport.
using UnityEngine.EventSystems;

namespace UnityEngine.UI
{
    public class ScrollRect : UIBehaviour
    {
        [SerializeField] private RectTransform m_Content;
        [SerializeField] private RectTransform m_Viewport;

        public RectTransform content
        {
            get { return m_Content; }
            set { m_Content = value; }
        }

        public RectTransform viewport
        {
            get { return m_Viewport; }
            set { m_Viewport = value; }
        }

        /// <summary>
        /// Unlike Unity, this velocity never moves the content.
        /// </summary>
        public Vector2 velocity { get; set; }

        public virtual void StopMovement()
        {
            velocity = Vector2.zero;
        }
    }
}
