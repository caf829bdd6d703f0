/*
 * Plays a unit's death on the visual side. OnDie hides the listed renderers and lets OnlyRegular
 * or Fireproof replace the requested kind. It then runs the unit off screen, sinks it into the
 * ground, burns it to ashes, swaps in a squash or lightning prefab, or plays a death or last-stand
 * clip. The clip route fades the corpse unless LeaveCorpse is set; the other routes remove the
 * root object through PoolService. The death sound plays on every route.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using TrollsModel;
using TrollsModel.Rules;
using UnityEngine;

public class DeathAnimation : PausableCoroutineBehaviour
{
	private const float SquashLifeTime = 5f;
	private const float LightningLifeTime = 2f;
	[SerializeField]
	private UnitSettings unitSettings;

	public bool LeaveCorpse;
	public AnimationClip LastStandClip;
	public float Delay;
	public float Speed = 1f;
	public List<Renderer> HideRenderers;
	public GameObject RootObject;
	public bool OnlyRegular;
	public bool Fireproof;
	public GameObject SquashEffect;
	public GameObject DeathEffect;

	public UnitSettings UnitSettings
    {
	    get { return unitSettings; }
	    set { unitSettings = value; }
    }
	/// <summary>
	/// Resolves the object to remove: RootObject if assigned, else the parent, else this object
	/// itself.
	/// </summary>
	private GameObject GetRootObject()
	{
		if (RootObject)
		{
			return RootObject;
		}
		if (Transform.parent)
		{
			return Transform.parent.gameObject;
		}
		return GameObject;
	}

	public void OnDie(DeathArgs args)
	{
		for (int i = 0; i < HideRenderers.Count; i++)
		{
			HideRenderers[i].enabled = false;
		}
		// OnlyRegular is checked first, so it overrides any requested kind; Fireproof only turns
		// burning into a regular death.
		if (OnlyRegular)
		{
			args.Death = Death.Regular;
		}
		if (Fireproof && args.Death == Death.BurnOut)
		{
			args.Death = Death.Regular;
		}
		switch (args.Death)
		{
		case Death.FallForward:
			StartPausableCoroutine(RunAway(args));
			break;
		case Death.FallHole:
			StartPausableCoroutine(DoFallUnderground(args));
			break;
		case Death.BurnOut:
			StartPausableCoroutine(DoBurnOut(args));
			break;
		case Death.Squash:
			CreatePrefab(args, SquashEffect ? SquashEffect : Constants.Instance.SquashPrefab, SquashLifeTime);
			break;
		case Death.Lightning:
			CreatePrefab(args, Constants.Instance.LightningDeathPrefab, 2f);
			break;
		default:
			if (DeathEffect)
			{
				PoolService.Instantiate(DeathEffect, args.Unit.Transform.position, Quaternion.identity);
			}
			float timeToWaitBeforeDestroy = 0f;
			// LastStand uses LastStandClip only when one is assigned; otherwise it falls back to
			// the animation's death clip like any other kind.
			bool useLastStand = args.Death == Death.LastStand && LastStandClip;
			AnimationClip deathClip = null;
			if(UnitSettings.PausableAnimation != null)
			{
				deathClip = UnitSettings.PausableAnimation.DeathClip;
			}
			AnimationClip clip = useLastStand ? LastStandClip : deathClip;
			if (clip)
			{
				if (Delay > 0)
				{
					StartPausableCoroutine(DelayedClip(clip, Delay));
				}
				else
				{
					UnitSettings.PlayForever(clip);
				}
				// The fade waits for Delay plus the clip length: a 1.5 second clip with Delay 0.5
				// fades after 2 seconds, and with no clip the fade starts at once.
				timeToWaitBeforeDestroy = clip.length + Delay;
			}
			if (!LeaveCorpse)
			{
				StartPausableCoroutine(DelayedFadeOut(timeToWaitBeforeDestroy));
			}
			break;
		}
        UnitSettings.PlayDeathSound();
	}

	/// <summary>
	/// Uses the unit's position when there is a unit, else the grid cell's world position. The
	/// effect is removed after lifeTime, and the root is removed at once even when prefab is null.
	/// </summary>
	private void CreatePrefab(DeathArgs args, UnityEngine.Object prefab, float lifeTime)
	{
		if (prefab != null)
		{
			GameObject instance = null;
			Vector2 position = PausableSingleton<Stage>.Instance.Field.ToWorld(args.Grid);
			if (args.Unit)
			{
				position = args.Unit.Position;
			}
			instance = PoolService.Instantiate(prefab) as GameObject;
			instance.transform.position = position;
			if (args.Death == Death.Lightning)
			{
				instance.transform.SetZ(ZSorter.GetFrontLayerZ(args.Grid.y));
			}
			PoolService.Destroy(instance, lifeTime);
		}
		PoolService.Destroy(GetRootObject());
	}

    /// <summary>
    /// Faces the unit right and slides its root at twice its base speed until x passes 10, stepping
    /// the move clip at a rate matched to that speed.
    /// </summary>
    private IEnumerator RunAway(DeathArgs args)
    {
        args.Unit.Facing = Facing.Right;
        float speed = args.Unit.BaseSpeed * 2;
        Transform transform = GetRootObject().transform;
        var moveVisual = GetComponent<MoveVisual>();
                
        float scale = moveVisual.CachedScale;
        float animatedSpeed = moveVisual.AnimatedSpeed;
        var clip = moveVisual.Clip;
        while (transform.position.x < 10)
        {
            transform.position += Vector3.right* speed* Time.deltaTime;
            var action = UnitSettings.Step(clip);
            // With speed 2, AnimatedSpeed 1 and CachedScale 0.5, the clip plays at speed 4.
            action.Speed = speed / (animatedSpeed * scale);
            yield return null;
        }
        PoolService.Destroy(GetRootObject());
    }

	/// <summary>
	/// Leaves a burn effect and a pile of ashes at the unit or its cell, sends OnBurnOut to the
	/// root, and removes the root one second later.
	/// </summary>
	private IEnumerator DoBurnOut(DeathArgs args)
	{
		Vector2 position = PausableSingleton<Stage>.Instance.Field.ToWorld(args.Grid);
        if (args.Unit)
        {
            position = args.Unit.Transform.position;
        }

        Transform effects = AssetHelper.GetGroup("Effects");
        GameObject burnPrefab = Constants.Instance.BurnOutEffectPrefab;
        AutoPoolParticleSystem burn = PoolService.Get<AutoPoolParticleSystem>(burnPrefab, effects, position, Quaternion.identity, Vector3.one);
        burn.Prefab = burnPrefab;
        burn.transform.SetZ(ZSorter.GetFrontLayerZ(args.Grid.y));
        GameObject root = GetRootObject();
        root.SendMessage("OnBurnOut");
        GameObject pilePrefab = Constants.Instance.PileOfAshesPrefab;
        FadeInOut pile = PoolService.Get<FadeInOut>(pilePrefab, effects, position, Quaternion.identity, Vector3.one);
        pile.Prefab = pilePrefab;
        pile.Transform.SetZ(ZSorter.GetZ(args.Grid.y, 4f, 0));
        yield return WaitForSeconds(1f);
        PoolService.Destroy(GetRootObject());
    }

    private IEnumerator DoFallUnderground(DeathArgs args)
	{
		// Converts a point 0.2 units below the cell into a viewport height and hands it to every
		// child material that has _ClipBelow.
		float clipBelow = Camera.main.WorldToViewportPoint(PausableSingleton<Stage>.Instance.Field.ToWorld(args.Grid) - Vector2.up*0.2f).y;
		var rends = GetComponentsInChildren<Renderer>();

		foreach (var rend in rends)
		{
		    if (rend.material.HasProperty("_ClipBelow"))
		    {
		        rend.material.SetFloat("_ClipBelow", clipBelow);
		    }
		}
		yield return WaitForSeconds(0.5f);
		float time = 0f;
		// After half a second, sinks this transform at 4 units per second for 2 seconds, about 8
		// units, then removes the root.
		while (time < 2f)
		{
			Transform.position += Vector3.down*4*Time.deltaTime;
			time += Time.deltaTime;
			yield return null;
		}

		PoolService.Destroy (GetRootObject());
	}

	private IEnumerator DelayedClip(AnimationClip clip, float seconds)
	{
		yield return WaitForSeconds(seconds);
		UnitSettings.PlayForever(clip);
	}

	private IEnumerator DelayedFadeOut(float seconds)
	{
		if (seconds > 0)
		{
			yield return WaitForSeconds(seconds);
		}
		if (!LeaveCorpse)
		{
			GameObject rootObject = GetRootObject();
			rootObject.AddComponent<FadeInOut>();
        }
	}
}
