/*
 * Draws one highlighted row or column over the play field as a flat quad that is built in code,
 * scaled to the lane size, and shown or hidden on demand. Awake registers the component as the
 * static X or Y instance according to its direction. Start builds the mesh and hides it, and Place
 * moves, sizes and reveals it for a given grid cell.
 */
using TrollsModel.Rules;
using UnityEngine;

[RequireComponent(typeof(MeshRenderer))]
[RequireComponent(typeof(MeshFilter))]
public class GridHighlight : MonoBehaviour
{
	private const string colorProp = "_Color";
	public bool FullScreen;
	
	private Renderer cachedRenderer;
	/// <summary>
	/// Looks up the Renderer on first use and caches it.
	/// </summary>
	private Renderer myRenderer { get { if(cachedRenderer == null) cachedRenderer = GetComponent<Renderer>(); return cachedRenderer; } }
	
	public enum Direction
	{
		X,
		Y
	}
	
	public static GridHighlight InstanceX { get; set; }
	public static GridHighlight InstanceY { get; set; }
	
	public Direction direction;

	private Color defaultColor;
	
	private Material material;
	
	[SerializeField] private Vector2 offset;
	
	public void Awake()
	{
		switch(direction)
		{
		case Direction.X:
			// One static slot per direction; a later instance with the same direction replaces the
			// earlier one.
			InstanceX = this;
			break;
		case Direction.Y:
			InstanceY = this;
			break;
			
		}
	}

	private void Start()
	{
		// Reading Renderer.material gives this object its own material copy, which OnDestroy
		// disposes of.
		material = myRenderer.material;
		
		defaultColor = material.GetColor(colorProp);
		
		Mesh mesh = GetComponent<MeshFilter>().mesh;
		mesh.Clear();

		// A unit quad centred on the origin, with normals along -Z and two triangles that share
		// vertex 0.
		mesh.vertices = new Vector3[] {
			new Vector3(-0.5f, -0.5f),
			new Vector3(0.5f, -0.5f),
			new Vector3(0.5f, 0.5f),
			new Vector3(-0.5f, 0.5f)
		};

		mesh.normals = new Vector3[] {
			new Vector3(0, 0, -1.0f),
			new Vector3(0, 0, -1.0f),
			new Vector3(0, 0, -1.0f),
			new Vector3(0, 0, -1.0f)
		};

		mesh.uv = new Vector2[] {
			new Vector2 (0, 0),
			new Vector2 (1, 0),
			new Vector2 (1, 1),
			new Vector2 (0, 1)
		};

		mesh.triangles = new int[] {0, 2, 1, 0, 3, 2};

		transform.localScale = direction == Direction.X ? new Vector3(9, 1, 0) : new Vector3(1, 5, 0);
		
		Hide();
	}

	public void Place(float gridX, float gridY)
	{
		LaneRule size = Stage.Instance.GeneratedLevel.Lane;
		transform.position = direction == Direction.X ? CreateXPosition(gridY, size) : CreateYPosition(gridX, size);
		// The width or height spans the lane inclusively: columns 0 to 8 give a scale of 9.
		transform.localScale = direction == Direction.X ? new Vector3(size.MaxColumn - size.MinColumn + 1, 1, 0) : new Vector3(1, size.MaxRow - size.MinRow + 1, 0);
		myRenderer.enabled = true;
		material.SetColor(colorProp, defaultColor);
	}
	
	private Vector3 CreateXPosition(float gridY, LaneRule size)
	{
	    var min = size.MinColumn;
	    var max = size.MaxColumn;

	    var diff = max - min;
		float yoffset = 0;
		// Adds half a unit when the span is odd: columns 0 to 7 give a diff of 7 and an offset of
		// 0.5, while 0 to 8 give 0.
		if(diff > 0) yoffset = (diff % 2f) * 0.5f;

		// Y is flipped so grid row 0 sits at 2 and row 1 at 1.
		return new Vector3(yoffset - 0, 2 - gridY, 0);
	}

	private Vector3 CreateYPosition(float gridX, LaneRule size)
	{
	    var min = size.MinRow;
	    var max = size.MaxRow;

		int diff = max - min;
		float yoffset = 0;
		if(diff > 0) yoffset = (diff % 2f) * 0.5f;

		// X is shifted so grid column 4 sits at 0, plus the serialized offset.
		return new Vector3(gridX - 4 + offset.x, yoffset, 0);
	}
	
	public void Hide()
	{
		if(myRenderer)
		{
			myRenderer.enabled = false;
		}
		else
		{
			Log.WarnNullRef("GUI", "myRenderer", this);
		}
	}

	private void OnDestroy()
	{
		PoolService.Destroy(material);
	}
}
