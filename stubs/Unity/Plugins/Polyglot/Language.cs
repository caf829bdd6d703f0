// Stand-in for Polyglot.Language (Polyglot localization plug-in): the languages offered, in the column order of the localization CSV.
namespace Polyglot
{
    public enum Language
    {
        English,
        French
    }
}
