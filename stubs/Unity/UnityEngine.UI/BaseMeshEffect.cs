// Stand-in for UnityEngine.UI.BaseMeshEffect (Unity engine): base of the effects on a Graphic's mesh.
using UnityEngine.EventSystems;

namespace UnityEngine.UI
{
    public abstract class BaseMeshEffect : UIBehaviour
    {
    }
}
