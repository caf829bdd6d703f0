// Stand-in for UnityEngine.EventSystems.EventSystem (Unity engine): the scene's event system.
namespace UnityEngine.EventSystems
{
    public class EventSystem : UIBehaviour
    {
        public static EventSystem current { get; set; }

        protected override void OnEnable()
        {
            base.OnEnable();
            if (current == null) current = this;
        }

        protected override void OnDisable()
        {
            // Unlike Unity, no other enabled EventSystem takes over.
            if (current == this) current = null;
            base.OnDisable();
        }
    }
}
