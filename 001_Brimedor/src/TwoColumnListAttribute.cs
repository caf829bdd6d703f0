using UnityEngine;

/// <summary>
/// Shows a list as two columns, one per named field of its elements.
/// </summary>
public class TwoColumnListAttribute : PropertyAttribute
{
    public TwoColumnListAttribute(string leftField, string rightField)
    {
        LeftField = leftField;
        RightField = rightField;
    }

    public string LeftField { get; set; }
    public string RightField { get; set; }
}
