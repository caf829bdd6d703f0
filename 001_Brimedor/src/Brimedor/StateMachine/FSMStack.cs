using System.Collections.Generic;

namespace Brimedor.StateMachine
{
    /// <summary>
    /// The screens opened on top of each other, each with the context it was opened with; the last
    /// opened is on top. FSMService.GoBackInStack returns to the one below.
    /// </summary>
    public static class FSMStack
    {
        public class Entry
        {
            public FSMState FSMState { get; set; }
            public object Context { get; set; }
        }

        private static readonly List<Entry> entries = new List<Entry>();

        public static int Count
        {
            get { return entries.Count; }
        }

        public static void Push(FSMState state, object context)
        {
            entries.Add(new Entry { FSMState = state, Context = context });
        }

        /// <summary>
        /// The top entry, or null when the stack is empty.
        /// </summary>
        public static Entry Peek()
        {
            return entries.Count > 0 ? entries[entries.Count - 1] : null;
        }

        public static Entry Pop()
        {
            var top = Peek();
            if (top != null)
            {
                entries.RemoveAt(entries.Count - 1);
            }
            return top;
        }

        /// <summary>
        /// The context of the topmost entry for that state, or null when the state is not on the
        /// stack.
        /// </summary>
        public static object GetContext(FSMState state)
        {
            var entry = entries.FindLast(e => e.FSMState.Is(state.FSM, state.State));
            return entry != null ? entry.Context : null;
        }
    }
}
