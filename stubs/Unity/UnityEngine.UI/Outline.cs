// Stand-in for UnityEngine.UI.Outline (Unity engine): a Shadow drawn on all four sides.
namespace UnityEngine.UI
{
    public class Outline : Shadow
    {
    }
}
