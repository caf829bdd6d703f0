// Stand-in for P31Prefs (Prime31 preferences plug-in): its values live in PlayerPrefs.
using UnityEngine;

public static class P31Prefs
{
    public static void removeAll()
    {
        PlayerPrefs.DeleteAll();
        PlayerPrefs.Save();
    }
}
