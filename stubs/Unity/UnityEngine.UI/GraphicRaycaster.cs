// Stand-in for UnityEngine.UI.GraphicRaycaster (Unity engine): finds the Graphics under a pointer on a canvas.
using UnityEngine.EventSystems;

namespace UnityEngine.UI
{
    public class GraphicRaycaster : UIBehaviour
    {
    }
}
