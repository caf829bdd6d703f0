/*
 * Serializable holder for a shadow sprite's renderer, GameObject and transform, filled in the
 * inspector or through the setters. It places the shadow at a ground point in world space, sets
 * its sorting layer and order, and exposes the renderer's alpha through IAlpha.
 */
using System;
using UnityEngine;

[Serializable]
public class EntityShadow : IAlpha
{
	[SerializeField]
	private SpriteRenderer render;
	public SpriteRenderer Render { get { return render; } set { render = value; } }

	[SerializeField]
	private GameObject gameObject;
	public GameObject GameObject { get { return gameObject; } set { gameObject = value; } }

	[SerializeField]
	private Transform transform;
	public Transform Transform { get { return transform; } set { transform = value; } }

	public void UpdatePosition(Vector2 groundPosition)
	{
		Transform.position = groundPosition;
	}

	public Vector3 LocalPosition
	{
		get { return Transform.localPosition; }
	}

	public void UpdateSortOrder(int sortingLayerID, int sortOrder)
	{
		Render.sortingLayerID = sortingLayerID;
		Render.sortingOrder = sortOrder;
	}

	public float Alpha
	{
		get { return Render.color.a; }
		set { Render.SetAlpha(value); }
	}
}
