using System;
using UnityEngine;

/// <summary>
/// Shows a count of the given entry type beside the field, as a value type with a suffix.
/// </summary>
public class CountAttribute : PropertyAttribute
{
    public CountAttribute(Type entryType, Type valueType, string suffix)
    {
        EntryType = entryType;
        ValueType = valueType;
        Suffix = suffix;
    }

    public Type EntryType { get; set; }
    public Type ValueType { get; set; }
    public string Suffix { get; set; }
}
