// Stand-in for UnityEngine.EventSystems.ExecuteEvents (Unity engine): sends a UI event to the
// handlers on a GameObject's enabled components.
using System.Collections.Generic;

namespace UnityEngine.EventSystems
{
    public static class ExecuteEvents
    {
        public delegate void EventFunction<T1>(T1 handler, BaseEventData eventData);

        public static EventFunction<IPointerClickHandler> pointerClickHandler
        {
            get { return (handler, eventData) => handler.OnPointerClick((PointerEventData)eventData); }
        }

        public static EventFunction<IDragHandler> dragHandler
        {
            get { return (handler, eventData) => handler.OnDrag((PointerEventData)eventData); }
        }

        public static EventFunction<IDeselectHandler> deselectHandler
        {
            get { return (handler, eventData) => handler.OnDeselect(eventData); }
        }

        public static bool Execute<T>(GameObject target, BaseEventData eventData, EventFunction<T> functor) where T : IEventSystemHandler
        {
            if (target == null) return false;
            var handlers = new List<T>();
            foreach (var component in target.GetComponents<Component>())
            {
                var behaviour = component as Behaviour;
                if (component is T && (behaviour == null || behaviour.isActiveAndEnabled)) handlers.Add((T)(object)component);
            }
            // A handler that throws stops the rest and reaches the caller here, unlike Unity,
            // which logs the exception and goes on.
            foreach (var handler in handlers) functor(handler, eventData);
            return handlers.Count > 0;
        }
    }
}
