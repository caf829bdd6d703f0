/*
 * Base for placed game objects, holding a unique Id, effect source and target, and bounds whose
 * center is the position. Setting Position moves the transform, works out the grid cell through
 * the stage field and picks a Z for depth sorting. An entity sitting exactly on its row's world y
 * gets the subclass's per-cell GetZ. Otherwise it gets a ZSorter value between rows. PauseScripts
 * and ResumeScripts reach PausableCoroutineBehaviour components on the entity and its direct
 * children only.
 */
using UnityEngine;
using TrollsModel;

public abstract class Entity : PausableBehaviour
{
	#region fields

	/// <summary>
	/// The static counter is incremented once for each instance, so the first entity gets 1 and
	/// each later one gets the next integer.
	/// </summary>
	public readonly int Id = ++idCounter;

	public EntityDesc Desc;

	#endregion

	#region properties
	protected IEffectSource source = NoEffectSource.Default;
	public IEffectSource Source { get { return source; } }
	
	protected IEffectTarget target = NoEffectTarget.Default;
	public IEffectTarget Target { get { return target; } }

	public Vector2 Position { get { return bounds.center; } set { SetPosition (value); } }

	public Grid Grid { get;  protected set; }

	private bool ChangableZ = true;

	private void SetPosition(Vector2 position)
	{
		// Before the first placement there is no earlier position, so the new one is used for
		// both. The first call then counts as no horizontal move.
		Vector2 prevPosition = Located ? Position : position;

		Grid prevGrid = Located ? Grid : Stage.Instance.Field.ToGrid (prevPosition);

		bounds.center = position;
		TransformHelper.SetXY (Transform, position);

		Grid = Stage.Instance.Field.ToGrid(position);

		//update gridPosition only row changed
		if (prevGrid.y != Grid.y || !Located)
			gridPosition = Stage.Instance.Field.ToWorld(Grid);

		// A Troll that moved in x while on its row's y skips GetZ and takes GetBetweenZ(Grid.y,
		// false). The second argument is true only when the entity is above its row's world y.
		if (ChangableZ) {
			//order by y, x if we are on the same grid
			//order by y if we cross grids
			if (Mathf.Abs (Position.y - gridPosition.y) < Mathf.Epsilon &&
				(!(this is Troll) || Mathf.Abs (position.x - prevPosition.x) < Mathf.Epsilon)) {
				TransformHelper.SetZ (Transform, GetZ(Grid.x, Grid.y));
			} else {
				TransformHelper.SetZ (Transform, ZSorter.GetBetweenZ(Grid.y, position.y > gridPosition.y));
			}
		}

		// Set last, so the first call takes prevGrid from the new position and always refreshes
		// gridPosition.
		Located = true;
	}

	private Rect bounds = new Rect(Vector2.zero, new Vector2(1, 0.5f));
	public Rect Bounds { get { return bounds; } protected set { bounds = value; } }

	public Vector2 Size { get { return bounds.size; } protected set { bounds.size = value; } }

	public Facing Facing 
	{ 
		get 
		{
			return facing; 
		}
		set 
		{
			// The unchanged-value shortcut applies only after placement, so before that every
			// assignment writes the scale. Left mirrors the transform with x scale -1.
			if (Located && facing == value)
				return;

			facing = value;

			Transform.localScale = facing == Facing.Right ? Vector3.one : new Vector3 (-1f, 1f, 1f);
		}
	}
	private bool Located { get; set; }

	private Facing facing;

	public virtual Facing DefaultFacing { get { return Facing.Right; } }

	private static int idCounter = 0;

	private Vector2 gridPosition;

	#endregion

	protected abstract float GetZ(int gridX, int gridY);

	/// <summary>
	/// Only one level of children is searched, so behaviours on grandchildren keep running.
	/// </summary>
	public void PauseScripts()
	{
		foreach (PausableCoroutineBehaviour pausableBehaviour in GetComponents<PausableCoroutineBehaviour>())
		{
			pausableBehaviour.Pause();
		}

		for (int i = 0; i < Transform.childCount; ++i)
		{
			Transform child = Transform.GetChild(i);
			var pausableBehaviours = child.GetComponents<PausableCoroutineBehaviour>();
			foreach (PausableCoroutineBehaviour pausableBehaviour in pausableBehaviours)
			{
				pausableBehaviour.Pause();
			}
		}
	}

	public void ResumeScripts()
	{
		foreach (PausableCoroutineBehaviour pausableBehaviour in GetComponents<PausableCoroutineBehaviour>())
		{
			pausableBehaviour.Resume();
		}
		for (int i = 0; i < Transform.childCount; ++i)
		{
			Transform child = Transform.GetChild(i);
			var pausableBehaviours = child.GetComponents<PausableCoroutineBehaviour>();
			foreach (PausableCoroutineBehaviour pausableBehaviour in pausableBehaviours)
			{
				pausableBehaviour.Resume();
			}
		}
	}
}
