/*
 * Debug overlay that, once PoolService exists, draws a 200-pixel column at the right screen edge
 * with one button for the current pre-spawned pool entry. Pressing the button sets
 * PoolService.Instance.LoadNext.
 */
using JetBrains.Annotations;
using UnityEngine;
using System.Collections;

public class PoolSelector : Singleton<PoolSelector>
{
    bool isStarted;

    /// <summary>
    /// Start runs as a coroutine, checking once per frame until the service instance exists.
    /// </summary>
    public IEnumerator Start()
    {
        while(!PoolService.HasInstance())
        {
            yield return null;
        }
        isStarted = true;
    }
    
    private Vector2 scroll;

    public void OnGUI()
    {
        if (isStarted)
            {
                GUILayout.BeginArea(new Rect(Screen.width - 200, 0, 200, Screen.height));
                scroll = GUILayout.BeginScrollView(scroll, false, true);
                GUILayout.BeginVertical();
                {
                    DrawPoolCount(PoolService.Instance.CurrentPreSpawned);
                }
                GUILayout.EndVertical();
                GUILayout.EndScrollView();
                GUILayout.EndArea();
            }
    }

    /// <summary>
    /// The button is labelled with the entry prefab's name.
    /// </summary>
    private void DrawPoolCount([NotNull] PoolCount gameScene)
    {
        if (GUILayout.Button("Load " + gameScene.Prefab.name, GUILayout.Height(50f)))
                {
                    PoolService.Instance.LoadNext = true;
                }
    }
}
