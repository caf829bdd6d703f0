/*
 * Marks a serialized field for a custom inspector drawer, with an optional name and a numeric type
 * that defaults to -1.
 */
using System;
using UnityEngine;

public class RuleNameAttribute : PropertyAttribute
{
    public RuleNameAttribute(string name = null, int type = -1)
    {
        Name = name;
        Type = type;
    }

    public string Name { get; set; }
    public int Type { get; set; }
}
