using System.Collections.Generic;

/// <summary>
/// Typed reads from the loosely typed dictionaries that plug-ins hand over; a missing key gives null.
/// </summary>
public static class HashtableUtil
{
    public static string GetString(Dictionary<string, object> dictionary, string key)
    {
        object value;
        return dictionary.TryGetValue(key, out value) && value != null ? value.ToString() : null;
    }

    public static Dictionary<string, object> GetDict(Dictionary<string, object> dictionary, string key)
    {
        object value;
        return dictionary.TryGetValue(key, out value) ? value as Dictionary<string, object> : null;
    }
}
