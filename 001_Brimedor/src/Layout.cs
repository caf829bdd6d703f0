/*
 * Fits the game board to the screen. From the field size plus padding, it sets backgroundCamera's
 * orthographic size and position and computes screenArea, the board's pixel rectangle with y
 * measured down from the top of the screen. It also scales and places the background sprite. The
 * layout runs again whenever ScreenSize reports a size change or the background is reloaded. The
 * mouse-to-cell and cell-to-screen conversions read screenArea as it was last computed.
 */
using System.Collections;
using Brimedor;
using UnityEngine;

[ExecuteInEditMode]
public class Layout : Singleton<Layout>
{
	private Rect screenArea;
	public Rect ScreenArea { get { return screenArea; } }
	[SerializeField] private SceneRoot sceneRoot;
	[SerializeField] private Camera     backgroundCamera;
	[SerializeField] private Transform  background;
	[SerializeField] private SpriteRenderer sprite;
	[SerializeField] private float      factor   = 1f;
	[SerializeField] private float      iconSize = 100f;

	[SerializeField] private float paddingLeft   = 0.5f;
	[SerializeField] private float paddingRight  = 0.25f;
	[SerializeField] private float paddingTop    = 1f;
	[SerializeField] private float paddingBottom = 1f;
	[SerializeField] private bool  debugDirty    = false;

	[JetBrains.Annotations.UsedImplicitlyAttribute]
	public IEnumerator Start()
	{
		// Waits one frame at a time until ScreenSize exists; until then, size changes do not
		// trigger a layout.
		while (!Singleton<ScreenSize>.HasInstance())
			yield return null;
		
		ScreenSize.Instance.SizeChanged += OnSizeChanged;
	}

	private void OnSizeChanged(Vector2 vector2)
	{
		UpdateLayout();
	}

	public void UpdateBackground()
	{
		sprite.sprite = Levels.LoadBackground(Stage.Instance.GeneratedLevel, "Level");
		UpdateLayout();
	}

	public void DestroyBackground()
	{
		// Clears the renderer's reference before unloading, so the renderer no longer holds the
		// asset being released.
		Sprite oldSprite = sprite.sprite;
		sprite.sprite = null;
		Resources.UnloadAsset(oldSprite);
	}

	private void UpdateLayout()
	{
		UpdateGridLayout();
	}


	#region Grid

	public static Vector3 DefaultPosition;

	private void UpdateGridLayout()
	{
		var     screenCamera = backgroundCamera;
		if (!screenCamera)
			return;

		Grid field  = FieldSize;
		float   totalWidth  = paddingLeft + field.x + paddingRight;
		float   totalHeight = paddingTop  + field.y + paddingBottom;

		// Example: an 8x5 field with the default padding gives 8.75 by 7 units, an aspect of 1.25.
		// On a 1920x1080 screen with iconSize 100, screenRatio is 1820/1080, about 1.685. The
		// board is therefore limited by height, and the orthographic size is 3.5. On a narrower
		// screen the width is the limit instead, giving half the total width divided by the ratio.
		float boardScreenAspect = totalWidth / totalHeight;
		float screenRatio  = ((float) Screen.width - iconSize)/Screen.height;
		float screenHeight;
		if (boardScreenAspect < screenRatio)
			screenHeight = totalHeight*0.5f;
		else
			screenHeight = totalWidth*0.5f/screenRatio;

		screenCamera.orthographicSize = screenHeight;

		// Pixels per world unit; in the example above, 540/3.5 is about 154.3 pixels per cell.
		float gridFactor = Screen.height*0.5f/screenHeight;
		float gridHeight = (float) field.y*gridFactor;
		float gridWidth  = (float) field.x*gridFactor;

		// The board is anchored to the bottom and right edges, and any spare space goes to the
		// left. In the example, y runs from about 154 to 926 and x from about 647 to 1881.
		screenArea.yMax = Screen.height - paddingBottom*gridFactor;
		screenArea.yMin = screenArea.yMax - gridHeight;

		screenArea.xMax = Screen.width - paddingRight*gridFactor;
		screenArea.xMin = screenArea.xMax - gridWidth;

		var pos = screenCamera.transform.position;
		var screenWidth = Screen.width  / gridFactor;
		var screenHeight2 = Screen.height / gridFactor;
		// Puts the view's right edge paddingRight units past x = field.x and its bottom edge
		// paddingBottom units below y = -field.y/2.
		pos.x = field.x * 0.5f + paddingRight - screenWidth  * .5f;
		pos.y = screenHeight2 * .5f - field.y * .5f - paddingBottom;
		pos.z = -1000f; // Compensates for background so it doesn't tumble through the view.

		DefaultPosition = pos;
		screenCamera.transform.position = DefaultPosition;

		UpdateStageBackground();
	}

	private void UpdateStageBackground()
	{
		var field = FieldSize;


		float height      = 0.481f;
		// The background scale grows in proportion to the number of field rows; with 5 rows and
		// factor 1 it is about 10.4.
		float scaleSumWidth = (((float) field.y)/height)*factor;
		const float WidthPerHeightOfSprite = 1f;
		Vector3 scale = new Vector3();
		scale.x = scaleSumWidth*WidthPerHeightOfSprite;
		scale.y = scaleSumWidth;
		scale.z = 1f;
		background.localScale = scale;

		var uv       = new Vector2(0.951f, 0.846f);
		var position = new Vector3();
		position.x -= (uv.x - 0.5f)*scale.x - field.x*.5f;
		position.y += (uv.y - 0.5f)*scale.y - field.y*.5f;
		position.z = 100;
		background.position = position;
	}

	public bool ContainsMouse()
	{
		Vector2 screenPos = Input.mousePosition;
		// Input.mousePosition has its origin at the bottom left, so y is flipped to match
		// screenArea's top-down rows.
		return ScreenArea.Contains(new Vector2(screenPos.x, Screen.height-screenPos.y));
	}

	private Grid ScreenToGrid(Vector2 screen)
	{
		Grid grid;

		var field = FieldSize;
		// Example from above: a mouse x of 700 gives (700-647.1)/1234.3*8, about 0.34, so column 0
		// plus Field.Min.x. Rows get no offset and count from the top. A point outside the board
		// gives a cell outside the field.
		grid.x = (int) Mathf.Floor((screen.x - screenArea.xMin)/screenArea.width*field.x) + Stage.Instance.Field.Min.x;
		grid.y = (int) Mathf.Floor((screen.y - screenArea.yMin)/screenArea.height*field.y);

		return grid;
	}

	public Vector2 GridToScreen(Vector2 grid)
	{
		if (!Stage.HasInstance())
		{
			Log.ErrorNullRef("GUI", "Stage", this);
			return Vector2.zero;
		}
		
		Vector2 screen;


		var field = FieldSize;
		// This is the inverse of ScreenToGrid. It aims at the cell centre (+0.5) and returns y
		// measured from the bottom again; the Grid overload below uses the same formula.
		screen.x = (grid.x + 0.5f - Stage.Instance.Field.Min.x) * screenArea.width / field.x + screenArea.xMin;
		screen.y = Screen.height - (((grid.y + 0.5f) * screenArea.height) / field.y + screenArea.yMin);

		return screen;
	}

	public Grid FieldSize
	{
		get
		{
			// In edit mode with no stage it falls back to an 8x5 field so the layout has something
			// to show; in play mode it returns an empty default grid.
			if (Stage.HasInstance() && Stage.Instance.Field != null)
				return Stage.Instance.Field.Size;

			if (!Application.isPlaying)
				return new Grid(8, 5);

			return new Grid();
		}
	}

	public Vector2 GridToScreen(Grid grid)
	{
		if (!Stage.HasInstance())
		{
			Log.ErrorNullRef("GUI", "Stage", this);
			return Vector2.zero;
		}
		
		Vector2 screen;


		var field = FieldSize;
		screen.x = (grid.x + 0.5f - Stage.Instance.Field.Min.x) * screenArea.width / field.x + screenArea.xMin;
		screen.y = Screen.height - (((grid.y + 0.5f) * screenArea.height) / field.y + screenArea.yMin);

		return screen;
	}

	public Grid MouseToGrid()
	{
		Vector2 mouse = Input.mousePosition;
		return ScreenToGrid(new Vector2(mouse.x, Screen.height - mouse.y));
	}

	public Vector2 MouseToWorld()
	{
		Vector2 mousePos = Input.mousePosition;
		return backgroundCamera.ScreenToWorldPoint(mousePos);
	}

	public delegate void EventHandler();

	#endregion
}
