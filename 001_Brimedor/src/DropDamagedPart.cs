/*
 * Animates a piece knocked off a unit. OnDropPart first detaches the unit's material effect from
 * this part's renderer material, then starts DoDrop as a pausable coroutine. DoDrop swaps which
 * renderers are visible and unparents the part. For 0.6 seconds it then moves the part along a
 * random up-and-sideways velocity pulled down by gravity, spinning it as it goes, while an added
 * FadeInOut fades it out over the last 0.2 seconds.
 */
using UnityEngine;
using System;
using System.Collections;

public class DropDamagedPart : PausableBehaviour
{
	private const float gravity = -8.0f;
	private const float Length = 0.6f;
	private const float FadeLength = 0.2f;

	public Renderer HideOnStart;
	public Renderer HideOnDrop;

	private Vector2 velocity;
	private float rotationSpeed = 110.0f;

	public override void Awake ()
	{
		base.Awake ();
		if (HideOnStart)
			HideOnStart.enabled = false;
	}

	void OnDropPart(Unit unit)
	{
		if (unit != null)
		{
			//Disconnect any material effects applied to this
			MaterialEffect effect = unit.GetComponent<MaterialEffect>();
			Renderer r = GetComponent<Renderer>();
			effect.DetachMaterial(r.material);
		}
		StartPausableCoroutine (DoDrop());
	}

	IEnumerator DoDrop()
	{
		if (HideOnStart)
			HideOnStart.enabled = true;
		if (HideOnDrop)
			HideOnDrop.enabled = false;

		velocity.x = UnityEngine.Random.Range (0.6f, 0.8f);
		velocity.y = UnityEngine.Random.Range (1.4f, 1.6f);
		rotationSpeed = UnityEngine.Random.Range (90f, 120f);
		FadeInOut fade = GameObject.AddComponent<FadeInOut>();
		fade.FadingLength = FadeLength;
		// The fade waits 0.6 - 0.2 = 0.4 s, so it ends just as the 0.6 s flight loop stops.
		fade.Delay = Length - FadeLength;

		// With no parent the part moves in world space and no longer follows the unit it fell
		// from.
		Transform.parent = null;
		float time = 0;
		while (time < Length) {

			velocity += new Vector2(0, gravity) * Time.deltaTime;
			Transform.position += (Vector3) (velocity * Time.deltaTime);
			Transform.Rotate (new Vector3(0, 0, rotationSpeed * Time.deltaTime));
			time += Time.deltaTime;
			yield return null;
		}
	}
}
