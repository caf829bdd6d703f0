// Stand-in for the dictionary helpers of the Facebook SDK, used on Graph API answers.
using System.Collections.Generic;

namespace Facebook.Unity
{
    public static class DictionaryExtensions
    {
        // The value of the key, or null when absent.
        public static object TryGetValue(this IDictionary<string, object> dictionary, string key)
        {
            object value;
            return dictionary != null && dictionary.TryGetValue(key, out value) ? value : null;
        }

        // True when the key holds a value of type T.
        public static bool TryGetValue<T>(this IDictionary<string, object> dictionary, string key, out T value)
        {
            var found = TryGetValue(dictionary, key);
            value = found is T ? (T)found : default(T);
            return found is T;
        }
    }
}
