using UnityEngine;

/// <summary>
/// Marks a field that must be assigned in the inspector.
/// </summary>
public class RequiredFieldAttribute : PropertyAttribute
{
}
