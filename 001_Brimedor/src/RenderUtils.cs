using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Visibility, alpha and tint of renderers, canvas groups and material effects.
/// </summary>
public static class RenderUtils
{
    public static void ToggleRenderers(this GameObject gameObject, bool enabled)
    {
        foreach (var renderer in gameObject.GetComponentsInChildren<Renderer>(true))
        {
            renderer.enabled = enabled;
        }
    }

    public static void SetAlpha(List<CanvasGroup> canvasGroups, float alpha)
    {
        foreach (var canvasGroup in canvasGroups)
        {
            canvasGroup.alpha = alpha;
        }
    }

    public static void SetAlpha(List<IAlpha> renderers, float alpha)
    {
        foreach (var renderer in renderers)
        {
            renderer.Alpha = alpha;
        }
    }

    public static void SetAlpha(this SpriteRenderer renderer, float alpha)
    {
        Color color = renderer.color;
        color.a = alpha;
        renderer.color = color;
    }

    /// <summary>
    /// Desaturates every material effect under the object: 0 is full colour, 1 grey.
    /// </summary>
    public static void SetDecolor(this GameObject gameObject, float decolor = 0f)
    {
        foreach (var effect in gameObject.GetComponentsInChildren<MaterialEffect>(true))
        {
            effect.SetDecolor(decolor);
        }
    }

    public static void SetColor(this GameObject gameObject, Color color)
    {
        foreach (var effect in gameObject.GetComponentsInChildren<MaterialEffect>(true))
        {
            effect.SetColor(color);
        }
    }

    /// <summary>
    /// The animation state of the idle clip of the object's pausable animation, or null.
    /// </summary>
    public static AnimationState GetIdleState(this GameObject gameObject)
    {
        var animation = gameObject.GetComponentInChildren<PausableAnimation>();
        return animation != null && animation.Idle != null && animation.Animation != null
            ? animation.Animation[animation.Idle.name]
            : null;
    }

    /// <summary>
    /// The colour as the six hex digits (RRGGBB) of a coloured-text tag.
    /// </summary>
    public static string ToNGUIHex(this Color color)
    {
        Color32 color32 = color;
        return color32.r.ToString("X2") + color32.g.ToString("X2") + color32.b.ToString("X2");
    }
}
