/*
 * Keeps this RectTransform placed relative to another one, in the editor too. The anchor scales
 * half of the other's sizeDelta and the offset is added; for example, a size of 200x100 with
 * anchor (1,-1) gives (100,-50) plus the offset.
 */
using UnityEngine;

[ExecuteInEditMode]
public class PositionRect : MonoBehaviour
{
	[SerializeField]
	private RectTransform other;

	[SerializeField]
	private Vector2 anchor;

	[SerializeField]
	private Vector2 offset;

	public void Awake()
	{
		Position();
	}

	private void Position()
	{
		if (!(other == null))
		{
			RectTransform component = base.transform as RectTransform;
			Vector2 vector = other.sizeDelta / 2f;
			component.localPosition = new Vector2(vector.x * anchor.x, vector.y * anchor.y) + offset;
		}
	}

	public void Update()
	{
		if (other != null && other.hasChanged)
		{
			Position();
		}
	}
}
