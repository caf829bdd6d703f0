// Stand-in for UnityEngine.CanvasRenderer (Unity engine): keeps the colour a UI Graphic is drawn with.
namespace UnityEngine
{
    public class CanvasRenderer : Component
    {
        private Color m_Color = Color.white;

        public void SetColor(Color color)
        {
            m_Color = color;
        }

        public Color GetColor()
        {
            return m_Color;
        }
    }
}
