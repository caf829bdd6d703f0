// Stand-in for UnityEngine.Material (Unity engine): renders nothing; keeps the properties set on it.
// It has _Color and _MainTex (color, mainTexture) and every property set since.
using System.Collections.Generic;

namespace UnityEngine
{
    public class Material : Object
    {
        Dictionary<string, object> m_Properties = new Dictionary<string, object>();

        internal Material() { }

        public Material(Shader shader) { this.shader = shader; }

        public Material(Material source)
        {
            shader = source.shader;
            m_Properties = new Dictionary<string, object>(source.m_Properties);
            name = source.name;
        }

        public Shader shader { get; set; }

        public Color color { get { return GetColor("_Color"); } set { SetColor("_Color", value); } }
        public Texture mainTexture { get { return Get<Texture>("_MainTex", null); } set { m_Properties["_MainTex"] = value; } }
        public Vector2 mainTextureOffset { get { return Get("_MainTex_ST_Offset", Vector2.zero); } set { m_Properties["_MainTex_ST_Offset"] = value; } }
        public Vector2 mainTextureScale { get { return Get("_MainTex_ST_Scale", Vector2.one); } set { m_Properties["_MainTex_ST_Scale"] = value; } }

        /// <summary>
        /// _Color and _MainTex always count, and so does any name set before, whatever the shader;
        /// in Unity the answer comes from the shader's properties.
        /// </summary>
        public bool HasProperty(string name) { return name == "_Color" || name == "_MainTex" || m_Properties.ContainsKey(name); }

        public Color GetColor(string name) { return Get(name, Color.white); }
        public void SetColor(string name, Color value) { m_Properties[name] = value; }
        public void SetFloat(string name, float value) { m_Properties[name] = value; }
        public void SetVector(string name, Vector4 value) { m_Properties[name] = value; }

        T Get<T>(string name, T fallback)
        {
            object v;
            return m_Properties.TryGetValue(name, out v) && v is T ? (T)v : fallback;
        }
    }
}
