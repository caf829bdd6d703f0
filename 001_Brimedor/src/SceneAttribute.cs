using UnityEngine;

/// <summary>
/// Marks a string field that names a scene.
/// </summary>
public class SceneAttribute : PropertyAttribute
{
}
