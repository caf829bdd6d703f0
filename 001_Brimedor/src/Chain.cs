/*
 * Each frame, stretches this object between StartPoint and EndPoint. It sits at their midpoint,
 * turns to lie along them, scales its x to their distance and tiles its material texture to match.
 */
using UnityEngine;

public class Chain : MonoBehaviour
{
    public Transform StartPoint;
    public Transform EndPoint;
    public float ScaleMultiplier = 1;
    public DefaultProjectile Projectile;
    private new Transform transform;
    private Material material;

    private void Awake()
    {
        transform = base.transform;
        // Renderer.material hands back a per-object copy, which OnDestroy releases through
        // PoolService.
        material = GetComponent<Renderer>().material;
    }

    public void UpdateStartPoint()
    {
        if (Projectile.Attacker != null)
        {
            StartPoint = Projectile.Attacker.ProjectilePoint;
        }
    }

    public void Update()
    {
        if (StartPoint && EndPoint)
        {
            transform.SetXY((StartPoint.position + EndPoint.position) * 0.5f);
            Vector2 diff = EndPoint.position - StartPoint.position;
            transform.rotation = Quaternion.Euler(0, 0, 90 - diff.GetRotation());
            Vector3 scale = transform.localScale;
            scale.x = diff.magnitude;
            transform.localScale = scale;
            // Offset and scale grow with length, so the texture repeats instead of stretching; a
            // distance of 2 with multiplier 1 tiles it twice.
            material.mainTextureOffset = new Vector2(-scale.x * ScaleMultiplier, 0);
            material.mainTextureScale = new Vector2(scale.x * ScaleMultiplier, 1);
        }
    }

    public void OnDestroy()
    {
        PoolService.Destroy(material);
    }
}
