using System;
using System.Collections.Generic;

/// <summary>
/// Lookups and queries on collections that return a default instead of throwing.
/// </summary>
public static class CollectionExtension
{
    /// <summary>
    /// The value stored under key, or the value type's default when the key is absent.
    /// </summary>
    public static TValue TryGetValue<TKey, TValue>(this IDictionary<TKey, TValue> dictionary, TKey key)
    {
        TValue value;
        return dictionary.TryGetValue(key, out value) ? value : default(TValue);
    }

    /// <summary>
    /// True when key holds a value of type T, which is then given out.
    /// </summary>
    public static bool TryGetValue<T>(this IDictionary<string, object> dictionary, string key, out T value)
    {
        object entry;
        if (dictionary.TryGetValue(key, out entry) && entry is T)
        {
            value = (T)entry;
            return true;
        }
        value = default(T);
        return false;
    }

    public static T FindFirstOrDefault<T>(this IEnumerable<T> items, Func<T, bool> predicate)
    {
        foreach (var item in items)
        {
            if (predicate(item))
            {
                return item;
            }
        }
        return default(T);
    }

    /// <summary>
    /// The value of the first entry matching the predicate, or the default.
    /// </summary>
    public static TValue FindFirstOrDefault<TKey, TValue>(this Dictionary<TKey, TValue> dictionary, Func<KeyValuePair<TKey, TValue>, bool> predicate)
    {
        foreach (var pair in dictionary)
        {
            if (predicate(pair))
            {
                return pair.Value;
            }
        }
        return default(TValue);
    }

    public static bool FindAny<T>(this IEnumerable<T> items, Func<T, bool> predicate)
    {
        return CountAll(items, predicate) > 0;
    }

    public static int FindSum(this IEnumerable<int> values)
    {
        return FindSum(values, value => value);
    }

    public static int FindSum<T>(this IEnumerable<T> items, Func<T, int> selector)
    {
        int sum = 0;
        foreach (var item in items)
        {
            sum += selector(item);
        }
        return sum;
    }

    public static int CountAll<T>(this IEnumerable<T> items, Func<T, bool> predicate)
    {
        int count = 0;
        foreach (var item in items)
        {
            if (predicate(item))
            {
                count++;
            }
        }
        return count;
    }

    /// <summary>
    /// A random element, or the default for an empty list.
    /// </summary>
    public static T Random<T>(this IList<T> items)
    {
        return items.Count == 0 ? default(T) : items[UnityEngine.Random.Range(0, items.Count)];
    }

    /// <summary>
    /// Shuffles the list in place (Fisher-Yates).
    /// </summary>
    public static void Shuffle<T>(this IList<T> items)
    {
        for (int i = items.Count - 1; i > 0; i--)
        {
            int j = UnityEngine.Random.Range(0, i + 1);
            T swap = items[i];
            items[i] = items[j];
            items[j] = swap;
        }
    }

    public static bool IsNullOrEmpty<T>(this ICollection<T> items)
    {
        return items == null || items.Count == 0;
    }

    public static bool TryGetItemAtIndex<T>(this IList<T> items, int index, out T item)
    {
        bool inRange = items != null && index >= 0 && index < items.Count;
        item = inRange ? items[index] : default(T);
        return inRange;
    }

    public static string ToJson(this object obj)
    {
        return RestTools.ToJson(obj);
    }
}
