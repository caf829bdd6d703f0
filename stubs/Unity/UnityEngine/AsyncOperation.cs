// Stand-in for UnityEngine.AsyncOperation (Unity engine): a load that completes on a later frame.
using System;

namespace UnityEngine
{
    public class AsyncOperation : YieldInstruction
    {
        internal Action m_OnDone;

        public bool isDone { get; private set; }
        public float progress { get { return isDone ? 1f : 0f; } }

        // Finishes the operation on the next frame (EngineLoop.Step).
        internal AsyncOperation(Action onDone)
        {
            m_OnDone = onDone;
            EngineLoop.s_AsyncOperations.Add(this);
        }

        internal void Complete()
        {
            if (isDone) return;
            try { m_OnDone?.Invoke(); }
            finally { isDone = true; }
        }
    }
}
