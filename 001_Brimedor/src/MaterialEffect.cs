/*
 * Holds one colour, one decolor and one overbright value, and pushes all three to every child
 * renderer's material whenever any of them changes, through SetValues and Apply. Materials passed
 * to DetachMaterial are skipped from then on.
 */
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Tints, desaturates and brightens every renderer of a unit through its materials' "_Color",
/// "_Decolor" and "_Overbright" properties.
/// </summary>
public class MaterialEffect : BehaviourExt, IAlpha
{
    private Color color = Color.white;
    private float decolor;
    private float overbright;
    private readonly List<Material> detached = new List<Material>();

    public float Alpha
    {
        get { return color.a; }
        set
        {
            // Alpha lives in the colour, so setting it re-applies all three values.
            color.a = value;
            Apply();
        }
    }

    public void ResetValues()
    {
        SetValues(Color.white, 0f, 0f);
    }

    public void SetColor(Color value)
    {
        SetValues(value, decolor, overbright);
    }

    public void SetDecolor(float value)
    {
        SetValues(color, value, overbright);
    }

    public void SetOverbright(float value)
    {
        SetValues(color, decolor, value);
    }

    public void SetValues(Color newColor, float newDecolor, float newOverbright)
    {
        color = newColor;
        decolor = newDecolor;
        overbright = newOverbright;
        Apply();
    }

    /// <summary>
    /// The material is no longer driven by this effect (a part dropped from the unit).
    /// </summary>
    public void DetachMaterial(Material material)
    {
        detached.Add(material);
    }

    private void Apply()
    {
        foreach (Renderer render in GetComponentsInChildren<Renderer>())
        {
            // Renderer.material gives the renderer's own material instance, so the change does not
            // reach the shared asset; detached entries are matched against that instance.
            Material material = render.material;
            if (material == null || detached.Contains(material))
            {
                continue;
            }

            // Each property is set only where the shader has it, so renderers using other shaders
            // are left alone.
            if (material.HasProperty("_Color"))
            {
                material.SetColor("_Color", color);
            }

            if (material.HasProperty("_Decolor"))
            {
                material.SetFloat("_Decolor", decolor);
            }

            if (material.HasProperty("_Overbright"))
            {
                material.SetFloat("_Overbright", overbright);
            }
        }
    }
}
