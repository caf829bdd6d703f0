using UnityEngine;

/// <summary>
/// Marks an int field that holds a sorting layer id.
/// </summary>
public class SortingLayerAttribute : PropertyAttribute
{
}
