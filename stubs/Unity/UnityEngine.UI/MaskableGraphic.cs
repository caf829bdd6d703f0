// Stand-in for UnityEngine.UI.MaskableGraphic (Unity engine): a Graphic that masks may clip.
namespace UnityEngine.UI
{
    public abstract class MaskableGraphic : Graphic
    {
    }
}
