// Stand-in for UnityEngine.Renderer (Unity engine): draws nothing; keeps its materials, sorting and enabled state.
// `material` gives this renderer its own copy of the shared material, as Unity does.
namespace UnityEngine
{
    public class Renderer : Component
    {
        Material m_SharedMaterial;
        bool m_Owned;

        public bool enabled { get; set; } = true;
        public int sortingLayerID { get; set; }
        public int sortingOrder { get; set; }

        public Material sharedMaterial { get { return m_SharedMaterial; } set { m_SharedMaterial = value; m_Owned = false; } }

        public Material material
        {
            get
            {
                if (!m_Owned)
                {
                    m_SharedMaterial = m_SharedMaterial != null ? new Material(m_SharedMaterial) { name = m_SharedMaterial.name + " (Instance)" } : new Material((Shader)null);
                    m_Owned = true;
                }
                return m_SharedMaterial;
            }
            set { m_SharedMaterial = value; m_Owned = true; }
        }
    }
}
