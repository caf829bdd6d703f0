/*
 * Scripted raven with separate renderers for flying and hovering, shown one at a time. MoveToPoint
 * is a coroutine that flies in a straight line to a point at a given speed, facing the way it
 * travels when the x change exceeds 0.1. At the end it snaps to the target and turns back to
 * StandFacing. HoverOver shows the hover renderer and waits. Start puts the raven at the front Z.
 */
using UnityEngine;
using System.Collections;
using TrollsModel;

public class Raven : PausableBehaviour
{
	public Facing PrefabFacing;
	public Facing StandFacing;

    public Renderer Fly;

    public Renderer Hover;

	private void SetFacing(Facing facing)
	{
		// Facing is relative to the prefab's drawn direction: a match keeps normal scale, any
		// other facing mirrors x.
		if (facing == PrefabFacing)
		{
			Transform.localScale = Vector3.one;
		}
		else
		{
			Transform.localScale = new Vector3(-1f, 1f, 1f);
		}
	}

    public override void Awake()
    {
        base.Awake();
        SetFacing(StandFacing);
        SetFlyState();
    }

    private void Start()
    {
		TransformHelper.SetZ (Transform, ZSorter.GetFrontZ());
    }

	private void SetFlyState()
	{
		Fly.enabled = true;
		Hover.enabled = false;
	}

	private void SetHoverState()
	{
		Fly.enabled = false;
		Hover.enabled = true;
	}

	private const float changeFacingThreshold = 0.1f;

	public IEnumerator MoveToPoint(Vector2 toPoint, float speed)
	{
		SetFlyState();
		Vector2 fromPoint = (Vector2) Transform.position;
		// Example: 3 units at speed 2 gives 1.5 s of flight.
		float moveTime = (toPoint - fromPoint).magnitude / speed;

		if(Mathf.Abs(fromPoint.x - toPoint.x) > changeFacingThreshold)
		{
			Facing moveFacing;
			if (fromPoint.x < toPoint.x)
			{
				moveFacing = Facing.Right;
			}
			else
			{
				moveFacing = Facing.Left;
			}
			SetFacing(moveFacing);
		}

		float time = 0f;
		while (time < moveTime)
		{
			float t = time / moveTime;
            TransformHelper.SetXY(Transform, Vector2.Lerp(fromPoint, toPoint, t));
			time += deltaTime;
			yield return null;
		}

		// The loop ends with t still below 1, so the raven is placed exactly on the target
		// afterwards.
		TransformHelper.SetXY(transform, toPoint);

		SetFacing(StandFacing);
	}

	public IEnumerator HoverOver(float seconds)
	{
		SetHoverState();
		yield return WaitForSeconds(seconds);
	}
}
