/*
 * Moves a fireball along local x from StartX at Speed, stretching its height from StartScale to
 * EndScale. It fades in near the start and out near the end, then destroys itself past EndX and
 * raises Dead.
 */
using System;
using UnityEngine;

public class FirebreathBallAnimation : PausableBehaviour
{
	public float Speed;

	public float StartScale;

	public float EndScale;

	public float FadeInPosition;

	public float FadeOutPosition;

	[HideInInspector]
	public float StartX;

	[HideInInspector]
	public float EndX;

	private Material material;

	private Color color;

	public event Action<FirebreathBallAnimation> Dead;

	public override void Awake()
	{
		base.Awake();
		Transform.localScale = Vector3.zero;
	}

	private void Start()
	{
		material = GetComponentInChildren<Renderer>().material;
		color = material.color;
		Transform.localPosition = new Vector3(StartX, 0f, 0f);
	}

	protected override void PausableUpdate()
	{
		Transform.localPosition += (Vector3.right) * Speed * Time.deltaTime;
		// pos is progress from 0 at StartX to 1 at EndX, clamped by InverseLerp; with
		// FadeOutPosition 0.8, a pos of 0.9 gives alpha 0.5.
		float pos = Mathf.InverseLerp(StartX, EndX, Transform.localPosition.x);
		Transform.localScale = new Vector3(1f, Mathf.Lerp(StartScale, EndScale, pos), 1f);
		if (pos < FadeInPosition)
		{
			color.a = Mathf.Lerp(0f, 1f, pos / FadeInPosition);
		}
		else if (pos > FadeOutPosition)
		{
			color.a = Mathf.Lerp(1f, 0f, (pos - FadeOutPosition) / (1f - FadeOutPosition));
		}
		else
		{
			color.a = 1f;
		}
		material.color = color;
		if (Transform.localPosition.x > EndX)
		{
			PoolService.Destroy(GameObject);
		}
	}

	private void OnDestroy()
	{
		if (Dead != null)
		{
			Dead(this);
		}
		PoolService.Destroy(material);
	}
}
