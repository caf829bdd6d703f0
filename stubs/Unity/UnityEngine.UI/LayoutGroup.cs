// Stand-in for UnityEngine.UI.LayoutGroup (Unity engine): base of the groups that lay out their children.
using UnityEngine.EventSystems;

namespace UnityEngine.UI
{
    public abstract class LayoutGroup : UIBehaviour
    {
    }
}
