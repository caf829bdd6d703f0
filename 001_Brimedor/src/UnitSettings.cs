using System.Collections;
using System.Collections.Generic;
using Brimedor;
using TrollsModel.Rules;
using UnityEngine;

/// <summary>
/// The pooled look of a unit (its prefab's root): attachment points, animation, material effects,
/// shadow, sort order and sounds. An unassigned attachment point is the root itself.
/// </summary>
public class UnitSettings : PausableCoroutineBehaviour
{
    private const float HitFlashTime = 0.1f;
    private const float SelectedOverbright = 0.3f;

    [SerializeField] private Transform healthbarPoint;
    [SerializeField] private Transform projectilePoint;
    [SerializeField] private Transform damageNumberPoint;
    [SerializeField] private Transform overheadIconPoint;
    [SerializeField] private Transform groundPoint;
    [SerializeField] private Transform chestPoint;
    [SerializeField] private Transform headPoint;
    [SerializeField] private Transform backPoint;
    [SerializeField] private EntityShadow shadow;
    [SerializeField] private PausableAnimation pausableAnimation;
    [SerializeField] private MaterialEffect materialEffect;

    private readonly List<Renderer> renderers = new List<Renderer>();
    private readonly List<int> sortingLayers = new List<int>();
    private readonly List<int> sortingOrders = new List<int>();
    private UnitRule unitRule;

    public Transform HealthbarPoint { get { return Point(healthbarPoint); } }
    public Transform ProjectilePoint { get { return Point(projectilePoint); } }
    public Transform DamageNumberPoint { get { return Point(damageNumberPoint); } }
    public Transform OverheadIconPoint { get { return Point(overheadIconPoint); } }
    public Transform GroundPoint { get { return Point(groundPoint); } }
    public Transform ChestPoint { get { return Point(chestPoint); } }
    public Transform HeadPoint { get { return Point(headPoint); } }
    public Transform BackPoint { get { return Point(backPoint); } }

    public PausableAnimation PausableAnimation { get { return pausableAnimation; } }
    public MaterialEffect MaterialEffect { get { return materialEffect; } }

    /// <summary>
    /// Setting the rule picks the rule's idle, death and spawn clips.
    /// </summary>
    public UnitRule UnitRule
    {
        set
        {
            unitRule = value;
            // A null rule clears the sounds, but the animations keep the previous rule's clips.
            if (pausableAnimation != null && value != null && value.Animations != null)
            {
                pausableAnimation.UpdateAnimations(value.Animations);
            }
        }
    }

    public override void Awake()
    {
        base.Awake();
        // A component not assigned in the inspector is looked up among the children once, at
        // Awake.
        if (pausableAnimation == null)
        {
            pausableAnimation = GetComponentInChildren<PausableAnimation>();
        }

        if (materialEffect == null)
        {
            materialEffect = GetComponentInChildren<MaterialEffect>();
        }

        // Renderers and their original layer and order are captured only here. Renderers added
        // later are never sorted or reset. The three lists stay index-aligned.
        foreach (Renderer render in GetComponentsInChildren<Renderer>())
        {
            renderers.Add(render);
            sortingLayers.Add(render.sortingLayerID);
            sortingOrders.Add(render.sortingOrder);
        }
    }

    private Transform Point(Transform point)
    {
        // An unassigned point falls back to the unit's root.
        return point != null ? point : Transform;
    }

    public void UpdateSortOrder(int sortingLayerID, int sortOrder)
    {
        for (int i = 0; i < renderers.Count; i++)
        {
            renderers[i].sortingLayerID = sortingLayerID;
            // Each renderer's original order is kept as an offset. With a base of 100, a renderer
            // that started at 2 gets 102. Its original layer is replaced.
            renderers[i].sortingOrder = sortOrder + sortingOrders[i];
        }

        if (shadow != null && shadow.Render != null)
        {
            // The shadow gets the base order with no offset.
            shadow.UpdateSortOrder(sortingLayerID, sortOrder);
        }
    }

    public void ResetSortOrder()
    {
        for (int i = 0; i < renderers.Count; i++)
        {
            renderers[i].sortingLayerID = sortingLayers[i];
            renderers[i].sortingOrder = sortingOrders[i];
        }
    }

    public void UpdateShadowPosition(Vector2 groundPosition)
    {
        if (shadow != null && shadow.Transform != null)
        {
            shadow.UpdatePosition(groundPosition);
        }
    }

    /// <summary>
    /// Shows the texture part for the current health on the renderers named by its Tag.
    /// </summary>
    public void SetUnitTexture(UnitTexture texture)
    {
        if (texture == null)
        {
            return;
        }

        foreach (Renderer render in renderers)
        {
            // Renderers are matched by their game object's name against the texture's Tag. Each
            // matched renderer gets its own material copy.
            if (render.name == texture.Tag && render.material != null)
            {
                render.material.mainTextureOffset = new Vector2(texture.XOffset, texture.YOffset);
                render.material.mainTextureScale = new Vector2(texture.XScale, texture.YScale);
            }
        }
    }

    public void OnHit(HitArgs args)
    {
        // Zero or negative damage gives no flash.
        if (materialEffect != null && args.Damage > 0)
        {
            StartPausableCoroutine(HitFlash());
        }
    }

    private IEnumerator HitFlash()
    {
        materialEffect.SetOverbright(1f);
        yield return WaitForSeconds(HitFlashTime);
        // The flash ends at 0, not at the earlier value, so a selected unit that is hit loses its
        // highlight.
        materialEffect.SetOverbright(0f);
    }

    /// <summary>
    /// Hands the death to the death animation on the prefab.
    /// </summary>
    public void Die(DeathArgs args)
    {
        // Only components on this game object receive the message. A prefab with no receiver is
        // not an error.
        SendMessage("OnDie", args, SendMessageOptions.DontRequireReceiver);
    }

    public void Select(bool selected)
    {
        if (selected && unitRule != null)
        {
            // The rule's Sounds must be set; only the rule itself is checked for null.
            Sound.Instance.Play(unitRule.Sounds.Select);
        }

        if (materialEffect != null)
        {
            materialEffect.SetOverbright(selected ? SelectedOverbright : 0f);
        }
    }

    public void Celebrate(float delay)
    {
        StartPausableCoroutine(DoCelebrate(delay));
    }

    private IEnumerator DoCelebrate(float delay)
    {
        // After the delay, the celebrate clip loops until another clip replaces it.
        yield return WaitForSeconds(delay);
        if (pausableAnimation != null && pausableAnimation.CelebrateClip != null)
        {
            PlayForever(pausableAnimation.CelebrateClip);
        }

        if (unitRule != null)
        {
            Sound.Instance.Play(unitRule.Sounds.Celebrate);
        }
    }

    public void PlaySpawnSound()
    {
        if (unitRule != null)
        {
            Sound.Instance.Play(unitRule.Sounds.Spawn);
        }
    }

    public void PlayDeathSound()
    {
        if (unitRule != null)
        {
            Sound.Instance.Play(unitRule.Sounds.Death);
        }
    }

    public void PlaySpawnAnimation()
    {
        if (pausableAnimation != null && pausableAnimation.SpawnClip != null)
        {
            PlayAnimation(pausableAnimation.SpawnClip);
        }
    }

    /// <summary>
    /// Starts the idle clip at the given point of its loop.
    /// </summary>
    public void SetIdleTime(float normalizedTime)
    {
        var idle = pausableAnimation != null ? pausableAnimation.FindAction(pausableAnimation.Idle) : null;
        // Without an idle action, nothing is set.
        if (idle != null)
        {
            idle.State.normalizedTime = normalizedTime;
        }
    }

    public void PlayIdleAnimation(float normalizedTime)
    {
        if (pausableAnimation != null)
        {
            pausableAnimation.Stop();
        }

        SetIdleTime(normalizedTime);
    }

    public PausableAnimation.Action PlayAnimation(AnimationClip clip, float normalizedTime = 0f)
    {
        return pausableAnimation != null ? pausableAnimation.Play(clip, 1f, false, normalizedTime) : null;
    }

    public PausableAnimation.Action PlayForever(AnimationClip clip)
    {
        return pausableAnimation != null ? pausableAnimation.Play(clip, 1f, true) : null;
    }

    public PausableAnimation.Action Step(AnimationClip clip)
    {
        return pausableAnimation != null ? pausableAnimation.Step(clip) : null;
    }

    public bool IsAnimationPlaying(AnimationClip clip)
    {
        return pausableAnimation != null && pausableAnimation.IsPlaying(clip);
    }
}
