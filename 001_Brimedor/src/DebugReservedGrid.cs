/*
 * Debug overlay that draws one flat square over every reserved grid in the Stage registry. Start
 * waits until DebugSettings exists and then copies its ReservedTiles flag into Show. After that,
 * Update re-syncs the flag each frame and, while it is on, clears the mesh and rebuilds it from
 * the current reserved grid keys in a single colour. Turning Show off clears the mesh and
 * deactivates content.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using JetBrains.Annotations;
using TrollsModel.Rules;
using UnityEngine;

using Object = UnityEngine.Object;


public class DebugReservedGrid : Singleton<DebugReservedGrid>
{
	[SerializeField] private GameObject content;
	[SerializeField] private MeshFilter filter;
    [SerializeField] private MeshRenderer meshRenderer;
    [SerializeField] private Color32 color;

	[NonSerialized] private bool show = false;

	/// <summary>
	/// When hiding, the setter also clears the mesh, so no stale squares are left on the filter
	/// while the overlay is off.
	/// </summary>
	private bool Show
	{
		get { return show; }
		set
		{
			show = value;
            
            if(value == false)
            {
                filter.mesh.Clear();
            }

			content.SetActive(value);
		}
	}

    [UsedImplicitly]
    public IEnumerator Start()
    {
        while (!Singleton<DebugSettings>.HasInstance())
        {
            yield return null;
        }

        Show = Singleton<DebugSettings>.Instance.ReservedTiles;
    }

    [System.Diagnostics.Conditional("DEBUG")]
	[UsedImplicitly]
	private  void Update()
	{
        if (Show != Singleton<DebugSettings>.Instance.ReservedTiles)
            Show = Singleton<DebugSettings>.Instance.ReservedTiles;

        if (!Show)
            return;

        var field = PausableSingleton<Stage>.Instance.Field;
        var mesh = filter.mesh;
        mesh.Clear();
        var gridsKeys = PausableSingleton<Stage>.Instance.Registry.ReservedGrids.Keys;
        var gridsCount = gridsKeys.Count;
        // Each grid takes 4 vertices and 6 triangle indices (two triangles). Three reserved grids
        // therefore give 12 vertices and 18 indices.
        var v = new Vector3[4 * gridsCount];
        var c = new Color32[4 * gridsCount];
        var n = new Vector3[4 * gridsCount];
        var u = new Vector2[4 * gridsCount];
        var t = new int[6 * gridsCount];

        int count = 0;
        foreach(var grid in gridsKeys)
        {
            var center = field.ToWorld(grid);
            // Corners sit 0.45 units from the grid's world point on each axis, so each square is
            // 0.9 units wide.
            v[4 * count] = center + new Vector2(-0.45f, -0.45f);
            v[4 * count + 1] = center + new Vector2(0.45f, -0.45f);
            v[4 * count + 2] = center + new Vector2(0.45f, 0.45f);
            v[4 * count + 3] = center + new Vector2(-0.45f, 0.45f);

            c[4 * count] = color;
            c[4 * count + 1] = color;
            c[4 * count + 2] = color;
            c[4 * count + 3] = color;

            n[4 * count] = new Vector3(0, 0, -1);
            n[4 * count + 1] = new Vector3(0, 0, -1);
            n[4 * count + 2] = new Vector3(0, 0, -1);
            n[4 * count + 3] = new Vector3(0, 0, -1);
            

            u[4 * count] = new Vector2(0, 0);
            u[4 * count + 1] = new Vector2(1f, 0);
            u[4 * count + 2] = new Vector2(1f, 1f);
            u[4 * count + 3] = new Vector2(0, 1f);
            
            // The two triangles (0,2,1) and (0,3,2) share the diagonal from corner 0 to corner 2
            // and together cover the square.
            t[6 * count] = 4 * count;
            t[6 * count + 1] = 4 * count + 2;
            t[6 * count + 2] = 4 * count + 1;
            t[6 * count + 3] = 4 * count;
            t[6 * count + 4] = 4 * count + 3;
            t[6 * count + 5] = 4 * count + 2;

            count++;

        }

        // Vertices are assigned before triangles because Unity checks triangle indices against the
        // mesh's current vertex count.
        mesh.vertices = v;
        mesh.normals = n;
        mesh.uv = u;
        mesh.triangles = t;
        mesh.colors32 = c;
	}

    /// <summary>
    /// Pairs an effect source with a rectangle and a countdown.
    /// </summary>
    private class Entry
    {
        public Rect Bounds { get; set; }
        public float TimeLeft { get; set; }
        public IEffectSource Source { get; set; }

        public Entry(IEffectSource source, Rect bounds, UnitSide side, float timeLeft)
        {
            Source = source;
            Bounds = bounds;
            TimeLeft = timeLeft;
        }
    }
}
