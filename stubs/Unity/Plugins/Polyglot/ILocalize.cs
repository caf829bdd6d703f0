// Stand-in for Polyglot.ILocalize (Polyglot localization plug-in): told when the selected language changes.
namespace Polyglot
{
    public interface ILocalize
    {
        void OnLocalize();
    }
}
