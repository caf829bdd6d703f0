using UnityEngine;

/// <summary>
/// Marks a field that names a state, looked up in the given namespace.
/// </summary>
public class StateAttribute : PropertyAttribute
{
    public StateAttribute(string ns = null)
    {
        Namespace = ns;
    }

    public string Namespace { get; set; }
}
