/*
 * Debug overlay that draws each targetable unit's bounds as a coloured quad. Update rebuilds a
 * single mesh every frame while the Collision debug setting is on. Each unit adds four vertices
 * and two triangles, coloured by its side. The Show property turns the visible content on or off,
 * separately from the setting.
 */
using System;
using System.Linq;
using JetBrains.Annotations;
using TrollsModel.Rules;
using UnityEngine;

public class DebugCollision : Singleton<DebugCollision> {
    private const float Duration = 0.5f;

    [SerializeField] private GameObject content;
    [SerializeField] private MeshFilter filter;
    [SerializeField] private MeshRenderer meshRenderer;

    [SerializeField] private Color32 vikingColor;
    [SerializeField] private Color32 trollColor;
    [NonSerialized] private bool show;

    /// <summary>
    /// Setting Show also activates or deactivates the content object, so the value and the display
    /// stay in step.
    /// </summary>
    public bool Show {
	    get { return show; }
	    set {
		    show = value;
		    Toggle(value);
		}
    }

    private void Toggle(bool value) {
		content.SetActive(value);
    }

    private class Entry {
        public Entry(IEffectSource source, Rect bounds, UnitSide side, float timeLeft) {
            Source = source;
            Bounds = bounds;
            Side = side;
            TimeLeft = timeLeft;
        }

        public Rect Bounds { get; set; }
        public UnitSide Side { get; set; }
        public float TimeLeft { get; set; }
        public IEffectSource Source { get; set; }
    }

    [System.Diagnostics.Conditional("DEBUG")]
    private void Clear() {
        var mesh = filter.mesh;
        mesh.Clear();
    }

    [System.Diagnostics.Conditional("DEBUG"), UsedImplicitly]
    private void Update() {
        if (!Singleton<DebugSettings>.Instance.Collision) return;
        var mesh = filter.mesh;
        // Clearing first drops the last frame's triangles. Assigning a shorter vertex array for
        // fewer units therefore cannot conflict with old indices, and with no stage registry the
        // mesh stays empty.
        mesh.Clear();

        if (PausableSingleton<Stage>.Instance.Registry == null) {
            return;
        }
        var units = PausableSingleton<Stage>.Instance.Registry.FindUnits().Where(unit => unit.Targetable);
        // The filtered sequence is counted once to size the arrays, then walked again to fill
        // them. Three units need 12 vertices and 18 triangle indices.
        var cnt = units.Count();
        var vertices = new Vector3[4 * cnt];
        var colors = new Color32[4 * cnt];
        var normals = new Vector3[4 * cnt];
        var uv = new Vector2[4 * cnt];
        var triangles = new int[6 * cnt];

        var i = 0;
        foreach (var u in units) {
            var c = ((Vector2)u.Bounds.center);
            // Corners run bottom-left, bottom-right, top-right, top-left around the bounds centre.
            // The UVs below follow the same order.
            vertices[4 * i + 0] = (Vector3)(c + new Vector2(-u.Bounds.width / 2, -u.Bounds.height / 2));
            vertices[4 * i + 1] = (Vector3)(c + new Vector2(u.Bounds.width / 2, -u.Bounds.height / 2));
            vertices[4 * i + 2] = (Vector3)(c + new Vector2(u.Bounds.width / 2, u.Bounds.height / 2));
            vertices[4 * i + 3] = (Vector3)(c + new Vector2(-u.Bounds.width / 2, u.Bounds.height / 2));
            var clr = FindVertexColor(u);
            colors[4 * i + 0] = clr;
            colors[4 * i + 1] = clr;
            colors[4 * i + 2] = clr;
            colors[4 * i + 3] = clr;

            normals[4 * i + 0] = new Vector3(0, 0, -1);
            normals[4 * i + 1] = new Vector3(0, 0, -1);
            normals[4 * i + 2] = new Vector3(0, 0, -1);
            normals[4 * i + 3] = new Vector3(0, 0, -1);

            uv[4 * i + 0] = new Vector2(0, 0);
            uv[4 * i + 1] = new Vector2(1, 0);
            uv[4 * i + 2] = new Vector2(1, 1);
            uv[4 * i + 3] = new Vector2(0, 1);

            // Unit i uses vertices 4i to 4i+3. For i = 1 that gives triangles (4,6,5) and (4,7,6).
            // Both are clockwise as seen from a camera looking along +z, which matches the normals
            // pointing at -z.
            triangles[6 * i + 0] = 4 * i + 0;
            triangles[6 * i + 1] = 4 * i + 2;
            triangles[6 * i + 2] = 4 * i + 1;

            triangles[6 * i + 3] = 4 * i + 0;
            triangles[6 * i + 4] = 4 * i + 3;
            triangles[6 * i + 5] = 4 * i + 2;

            i++;
        }
        // Vertices are assigned before triangles because triangle indices must refer to existing
        // vertices.
        mesh.vertices = vertices;
        mesh.normals = normals;
        mesh.uv = uv;
        mesh.triangles = triangles;
        mesh.colors32 = colors;
    }

    /// <summary>
    /// None is white. Vikings and Trolls use the inspector colours with alpha forced to 255, so
    /// they draw opaque even if the serialized alpha is lower. Any other side gets fully
    /// transparent black.
    /// </summary>
    private Color32 FindVertexColor(Unit entry) {
	    switch (entry.Side) {
		    case UnitSide.None:
			    return new Color32(255, 255, 255, 255);
		    case UnitSide.Vikings:
			    return new Color32(vikingColor.r, vikingColor.g, vikingColor.b, 255);
		    case UnitSide.Trolls:
			    return new Color32(trollColor.r, trollColor.g, trollColor.b, 255);
		}
		return new Color32(0,0,0,0);
    }
}
