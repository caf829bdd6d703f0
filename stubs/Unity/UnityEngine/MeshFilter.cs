// Stand-in for UnityEngine.MeshFilter (Unity engine): holds a mesh; `mesh` gives this filter its own copy.
namespace UnityEngine
{
    public sealed class MeshFilter : Component
    {
        Mesh m_Mesh;
        bool m_Owned;

        public Mesh mesh
        {
            get
            {
                if (!m_Owned)
                {
                    m_Mesh = m_Mesh != null ? Object.Instantiate(m_Mesh) : new Mesh();
                    m_Owned = true;
                }
                return m_Mesh;
            }
            set { m_Mesh = value; m_Owned = true; }
        }
    }
}
