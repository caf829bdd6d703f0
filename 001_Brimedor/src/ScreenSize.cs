using System;
using UnityEngine;

/// <summary>
/// Watches the screen and tells listeners its new size, in pixels, whenever it changes.
/// </summary>
public class ScreenSize : Singleton<ScreenSize>
{
    public event Action<Vector2> SizeChanged;

    private Vector2 size;

    public void Update()
    {
        var current = new Vector2(Screen.width, Screen.height);
        if (current == size)
        {
            return;
        }

        size = current;
        if (SizeChanged != null)
        {
            SizeChanged(size);
        }
    }
}
