// Stand-in for UnityEngine.ResourceRequest (Unity engine): Resources.LoadAsync, done on the next frame.
using System;

namespace UnityEngine
{
    public class ResourceRequest : AsyncOperation
    {
        Object m_Asset;

        internal ResourceRequest(string path, Type type) : base(null)
        {
            m_OnDone = () => m_Asset = Resources.Load(path, type);
        }

        public Object asset { get { return m_Asset; } }
    }
}
