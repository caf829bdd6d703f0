using UnityEngine;

/// <summary>
/// Marks an enum field edited as a mask of flags.
/// </summary>
public class FlagMaskAttribute : PropertyAttribute
{
}
