using UnityEngine;

/// <summary>
/// Marks a string field that names an audio item, optionally limited to a category and names.
/// </summary>
public class AudioAttribute : PropertyAttribute
{
    public AudioAttribute(string category = null, string[] names = null)
    {
        Category = category;
        Names = names;
    }

    public string Category { get; set; }
    public string[] Names { get; set; }
}
