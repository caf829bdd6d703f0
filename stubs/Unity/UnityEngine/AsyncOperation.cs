// Stand-in for UnityEngine.AsyncOperation (Unity engine): a load that completes on a later frame.
using System;

namespace UnityEngine
{
    public class AsyncOperation : YieldInstruction
    {
        Action<AsyncOperation> m_Completed;
        internal Action m_OnDone;

        public bool isDone { get; private set; }
        public float progress { get { return isDone ? 1f : 0f; } }
        public bool allowSceneActivation { get; set; } = true;
        public int priority { get; set; }

        public event Action<AsyncOperation> completed
        {
            add { if (isDone) value(this); else m_Completed += value; }
            remove { m_Completed -= value; }
        }

        // Finishes the operation on the next frame (EngineLoop.Step).
        internal AsyncOperation(Action onDone)
        {
            m_OnDone = onDone;
            EngineLoop.s_AsyncOperations.Add(this);
        }

        internal void Complete()
        {
            if (isDone) return;
            m_OnDone?.Invoke();
            isDone = true;
            m_Completed?.Invoke(this);
        }
    }
}
