/*
 * Debug overlay that flashes recently targeted rectangles as fading coloured quads. Code calls the
 * static Add, which records a rectangle for Duration seconds; a source that already has an entry
 * gets its rectangle and time refreshed instead. While DebugSettings.Targeting is on, Update
 * rebuilds the mesh each frame from all entries. Each quad is coloured by the source's side, with
 * an alpha that shrinks with the time left, and entries are dropped once their time runs out.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using JetBrains.Annotations;
using TrollsModel.Rules;
using UnityEngine;

using Object = UnityEngine.Object;


public class DebugTargeting : Singleton<DebugTargeting>
{
    /// <summary>
    /// Lifetime of each entry in seconds, and the reference for alpha: a fresh entry gets alpha
    /// 127.
    /// </summary>
    private const float Duration = 0.5f;

	[SerializeField] private GameObject content;
	[SerializeField] private MeshFilter filter;
    [SerializeField] private MeshRenderer meshRenderer;
    [SerializeField] private Color32 vikingColor;
    [SerializeField] private Color32 trollColor;

	[NonSerialized] private bool show;

    /// <summary>
    /// Filled by the static Add through the singleton instance and drained by Update.
    /// </summary>
    private readonly List<Entry> entries = new List<Entry>();

	public bool Show
	{
		get { return show; }
		set
		{
			show = value;
			Toggle(value);
		}
	}

	private void Toggle(bool value)
	{
		content.SetActive(value);
	}

    [UsedImplicitly]
    public IEnumerator Start()
    {
        while (!Singleton<DebugSettings>.HasInstance())
        {
            yield return null;
        }

        Show = Singleton<DebugSettings>.Instance.Targeting;
    }

    /// <summary>
    /// Calls to this method are compiled away unless DEBUG is defined.
    /// </summary>
    [System.Diagnostics.Conditional("DEBUG")]
    private void Clear()
    {
        var mesh = filter.mesh;
        mesh.Clear();
        entries.Clear();
    }

    [System.Diagnostics.Conditional("DEBUG")]
	[UsedImplicitly]
	private  void Update()
	{
        if (!Singleton<DebugSettings>.Instance.Targeting)
            return;
        
        var mesh = filter.mesh;
        mesh.Clear();

        // The arrays are sized before the loop runs. An entry removed during the loop has already
        // been written, so it still shows for its final frame.
        var count = entries.Count;
        var v = new Vector3[4 * count];
        var c = new Color32[4 * count];
        var n = new Vector3[4 * count];
        var u = new Vector2[4 * count];
        var t = new int[6 * count];

        int quad = 0;
        // Walks backwards so RemoveAt(i) does not shift entries that have not been visited yet. quad
        // counts up separately to fill the arrays from the front.
        for(int i=entries.Count-1; i>=0; i--)
        {
            var entry = entries[i];
            var center = entry.Bounds.center;
            v[4 * quad] = center + new Vector2(-entry.Bounds.width/2f, -entry.Bounds.height/2f);
            v[4 * quad + 1] = center + new Vector2(entry.Bounds.width/2f, -entry.Bounds.height/2f);
            v[4 * quad + 2] = center + new Vector2(entry.Bounds.width/2f, entry.Bounds.height/2f);
            v[4 * quad + 3] = center + new Vector2(-entry.Bounds.width/2f, entry.Bounds.height/2f);

            var color = FindVertexColor(entry);
            c[4 * quad] = color;
            c[4 * quad + 1] = color;
            c[4 * quad + 2] = color;
            c[4 * quad + 3] = color;

            n[4 * quad] = new Vector3(0, 0, -1);
            n[4 * quad + 1] = new Vector3(0, 0, -1);
            n[4 * quad + 2] = new Vector3(0, 0, -1);
            n[4 * quad + 3] = new Vector3(0, 0, -1);
            

            u[4 * quad] = new Vector2(0, 0);
            u[4 * quad + 1] = new Vector2(1f, 0);
            u[4 * quad + 2] = new Vector2(1f, 1f);
            u[4 * quad + 3] = new Vector2(0, 1f);
            
            t[6 * quad] = 4 * quad;
            t[6 * quad + 1] = 4 * quad + 2;
            t[6 * quad + 2] = 4 * quad + 1;
            t[6 * quad + 3] = 4 * quad;
            t[6 * quad + 4] = 4 * quad + 3;
            t[6 * quad + 5] = 4 * quad + 2;

            quad++;

            // Decrements after drawing. For example, 0.01 s left with a 0.016 s frame drops to
            // -0.006, so the entry is drawn once more with alpha 2 and then removed.
            if ((entry.TimeLeft -= Time.deltaTime) <= 0f)
            {
                entries.RemoveAt(i);
            }
        }

        mesh.vertices = v;
        mesh.normals = n;
        mesh.uv = u;
        mesh.triangles = t;
        mesh.colors32 = c;
	}

    private Color32 FindVertexColor(Entry entry)
    {
        // Uses the time left before this frame's decrement. For example, 0.25 s left gives 127 ×
        // 0.25 / 0.5 = 63.5, which the byte cast truncates to 63.
        byte a = (byte)(127f * entry.TimeLeft / Duration);

        // A Trolls source is drawn in vikingColor and a Vikings source in trollColor. None draws
        // white, and any other side is fully transparent.
        switch(entry.Source.Side)
        {
            case UnitSide.None:
                return new Color32(255, 255, 255, a);
            case UnitSide.Trolls:
                return new Color32(vikingColor.r, vikingColor.g, vikingColor.b, a);
            case UnitSide.Vikings:
                return new Color32(trollColor.r, trollColor.g, trollColor.b, a);
            default:
                return new Color32(0, 0, 0, 0);
        }
    }

    /// <summary>
    /// Calls are compiled away unless DEBUG is defined. The method also does nothing when there is
    /// no instance or the component is disabled.
    /// </summary>
    [System.Diagnostics.Conditional("DEBUG")]
	public static void Add(IEffectSource source, Rect bounds)
	{
		if (!Singleton<DebugTargeting>.HasInstance() || !Singleton<DebugTargeting>.Instance.enabled) { return; }

        // The two shared Default sources always add a fresh entry. Every other source keeps at
        // most one entry, which is refreshed in place with the new bounds and the full Duration.
        if(source != NoEffectSource.Default && source != SpellEffectSource.Default)
        {
            foreach (var e in Singleton<DebugTargeting>.Instance.entries)
            {
                if (e.Source != source) { continue; }

                e.Bounds = bounds;
                e.TimeLeft = Duration;
                return;
            }
        }

		Singleton<DebugTargeting>.Instance.entries.Add(new Entry(source, bounds, source.Side, Duration));
	}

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
