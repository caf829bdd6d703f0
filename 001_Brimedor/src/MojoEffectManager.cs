/*
 * Spawns pooled visuals for a mojo harvest and carries them through their stages. Harvest places a
 * world effect, an optional building effect with a sound, and an overlay number. EndEffect for a
 * HarvestEffect spawns an icon effect under uiContent at the resource icon, and EndEffect for a
 * HarvestIconEffect returns that effect to the pool by its Prefab.
 */
using UnityEngine;

using Brimedor;
using Brimedor.Village;

public class MojoEffectManager : Singleton<MojoEffectManager>
{
    [SerializeField]
    private Transform uiContent;

    [SerializeField]
    private HarvestResource mojo;

    [SerializeField]
    private AnimationCurve spawnMultiplier;

    [SerializeField]
    private float debugAmount;

    public void Harvest(Vector3 position, int value)
    {
        if (value <= 0)
        {
            return;
        }

        // The curve maps the harvested value to a count of rendered pieces, rounded down, so a
        // curve result of 2.7 gives 2. At 0 the building effect and sound are skipped, but the
        // harvest effect still spawns with 0.
        int renderAmount = Mathf.FloorToInt(spawnMultiplier.Evaluate(value));
        if (renderAmount > 0)
        {
            var mojoMinusEffect = PoolService.Get<PoolAfterSeconds>(
                mojo.BuildingEffectPrefab,
                null,
                position,
                Quaternion.identity,
                Vector3.one);

            mojoMinusEffect.Prefab = mojo.BuildingEffectPrefab;
            mojo.PlaySpawnSound();
        }

        var harvestEffect = PoolService.Get<HarvestEffect>(
            mojo.Prefab,
            null,
            position,
            Quaternion.identity,
            Vector3.one);

        harvestEffect.Village = false;
        harvestEffect.HarvestResource = mojo;
        harvestEffect.Initialize(renderAmount);

        GameOverlay.Instance.CreateMojoNumber(position, value);
    }

    public void EndEffect(HarvestEffect harvestEffect)
    {
        var harvestIconEffect = PoolService.Get<HarvestIconEffect>(
            harvestEffect.HarvestResource.IconEffectPrefab,
            uiContent,
            harvestEffect.HarvestResource.Icon.position,
            Quaternion.identity,
            Vector3.one);

        harvestIconEffect.Village = false;
        harvestIconEffect.Transform.position = harvestEffect.HarvestResource.Icon.position;
        harvestIconEffect.IsActivated = true;
    }

    public void EndEffect(HarvestIconEffect harvestEffect)
    {
        PoolService.Put(
            harvestEffect.Prefab,
            harvestEffect.GameObject);
    }
}
