/*
 * Debug overlay listing every added service as a toggle in a 200-pixel column just left of the
 * rightmost 200 pixels. Flipping a toggle writes straight back to that service's IsReady.
 */
using System.Collections.Generic;
using UnityEngine;

public class ServiceSelector : Singleton<ServiceSelector>
{
    private Vector2 scroll;

    public void OnGUI()
    {
        GUILayout.BeginArea(new Rect(Screen.width - 400, 0, 200, Screen.height));
        scroll = GUILayout.BeginScrollView(scroll, false, true);
        GUILayout.BeginVertical();
        {
            foreach(var s in services)
            {
                DrawService(s);
            }
        }
        GUILayout.EndVertical();
        GUILayout.EndScrollView();
        GUILayout.EndArea();
    }

    private void DrawService(IService gameScene)
    {
        gameScene.IsReady = GUILayout.Toggle(gameScene.IsReady, gameScene.Name, GUILayout.Height(50f));
    }

    /// <summary>
    /// Filled only through AddService, in call order, without duplicate checks.
    /// </summary>
    private readonly List<IService> services = new List<IService>();

    public void AddService(IService serviceSingleton)
    {
        services.Add(serviceSingleton);
    }
}
