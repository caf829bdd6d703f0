/*
 * Plays the visual and sound feedback when a currency is harvested, either from a village building
 * or from any UI transform. For gold, supply and gems, a HarvestEffect is taken from the pool in
 * the front layer at the source position. When a curve-derived spawn count is positive, a building
 * effect also appears in the back layer and the resource's sound plays. Building harvests also
 * show a floating number in the resource's color, and it goes back to the pool after its fade
 * time. When a HarvestEffect ends, EndEffect pools an icon effect at the resource's UI icon; the
 * second EndEffect overload returns an icon effect to its pool.
 */
using System.Collections;
using Brimedor.Village.UI;
using TrollsModel.Rules;
using UnityEngine;

namespace Brimedor.Village
{
    /// <summary>
    /// Per-currency settings that the manager's serialized fields hold: the prefabs for the flying
    /// effect, building effect and icon effect, the UI icon the effect ends on, the spawn sound and
    /// the color of the harvest number.
    /// </summary>
    [System.Serializable]
    public class HarvestResource
    {
        [SerializeField] private GameObject iconEffectPrefab;
        [SerializeField] private GameObject prefab;
        [SerializeField] private Transform icon;

        [Audio]
        [SerializeField] private string spawnSound;

        [SerializeField] private GameObject buildingEffectPrefab;

        [SerializeField] private Color color;

        public GameObject IconEffectPrefab
        {
            get { return iconEffectPrefab; }
            set { iconEffectPrefab = value; }
        }

        public GameObject Prefab
        {
            get { return prefab; }
            set { prefab = value; }
        }

        public Transform Icon
        {
            get { return icon; }
            set { icon = value; }
        }

        public string SpawnSound
        {
            get { return spawnSound; }
            set { spawnSound = value; }
        }

        public GameObject BuildingEffectPrefab
        {
            get { return buildingEffectPrefab; }
            set { buildingEffectPrefab = value; }
        }

        public Color Color
        {
            get { return color; }
            set { color = value; }
        }

        public void PlaySpawnSound()
        {
            Singleton<Sound>.Instance.Play(SpawnSound);
        }
    }

    public class HarvestingEffectManager : Singleton<HarvestingEffectManager>
    {
        /// <summary>
        /// Parents for pooled effects: building effects go behind content, flying harvest effects
        /// go in front, and icon effects go under the UI root.
        /// </summary>
        [SerializeField] private Transform behindContent;
        [SerializeField] private Transform infrontContent;
        [SerializeField] private Transform uiContent;
        [SerializeField] private HarvestResource gold;
        [SerializeField] private HarvestResource gems;
        [SerializeField] private HarvestResource supply;
        /// <summary>
        /// Maps a harvested amount to a spawn count, which is floored to an integer before use.
        /// </summary>
        [SerializeField] private AnimationCurve spawnMultiplier;

        [SerializeField] private Transform harvestNumberContent;
        [SerializeField] private GameObject harvestNumberPrefab;

        [SerializeField] private float debugAmount;

        /// <summary>
        /// Only building harvests return a coroutine, and it finishes when the floating number is
        /// back in the pool; a caller can yield on it. A value of zero or less, Stars, or any other
        /// currency returns null and shows nothing.
        /// </summary>
        public Coroutine Harvest(VillageEntity villageEntity, CurrencyValue currency)
        {
            if (currency.Value <= 0)
                return null;

            switch (currency.Type)
            {
                case Currency.Stars:
                    break;
                case Currency.Gold:
                    HarvestGold(behindContent, infrontContent, villageEntity.Transform, currency.Value);
                    // The effect is started first, then the number coroutine is returned, so both
                    // begin in the same frame.
                    return CreateHarvestNumber(villageEntity, currency.Value, gold.Color);
                case Currency.Supply:
                    HarvestSupply(behindContent, infrontContent, villageEntity.Transform, currency.Value);
                    return CreateHarvestNumber(villageEntity, currency.Value, supply.Color);
                case Currency.Gems:
                    HarvestGems(behindContent, infrontContent, villageEntity.Transform, currency.Value);
                    return CreateHarvestNumber(villageEntity, currency.Value, gems.Color);
            }
            return null;
        }

        /// <summary>
        /// Same dispatch as the village overload, but the effect starts from an arbitrary transform
        /// with caller-given layers, and no harvest number is shown.
        /// </summary>
        public void Harvest(Transform behind, Transform front, Transform button, CurrencyValue currency)
        {
            if (currency.Value <= 0)
                return;

            switch (currency.Type)
            {
                case Currency.Stars:
                    break;
                case Currency.Gold:
                    HarvestGold(behind, front, button, currency.Value);
                    break;
                case Currency.Supply:
                    HarvestSupply(behind, front, button, currency.Value);
                    break;
                case Currency.Gems:
                    HarvestGems(behind, front, button, currency.Value);
                    break;
            }
        }

        /// <summary>
        /// Places the pooled number at the entity's harvest point, sets its color and value, and
        /// schedules its return to the pool once its fade time has passed.
        /// </summary>
        private Coroutine CreateHarvestNumber(VillageEntity target, int number, Color color)
        {
            if (number == 0)
                return null;

            GameObject damageNumber = PoolService.Get(harvestNumberPrefab, harvestNumberContent, target.HarvestNumberPoint.position);
            AnimatedDigit animatedDigit = damageNumber.GetComponent<AnimatedDigit>();
            animatedDigit.Color = color;
            animatedDigit.Number = number;
            animatedDigit.Position = target.HarvestNumberPoint.position;
            return StartCoroutine(PutHarvestNumber(damageNumber, animatedDigit.FadeTime));
        }

        /// <summary>
        /// Waits the digit's fade time, then puts the object back under the same prefab key it was
        /// taken with.
        /// </summary>
        private IEnumerator PutHarvestNumber(GameObject damageNumber, float fadeTime)
        {
            yield return new WaitForSeconds(fadeTime);
            PoolService.Put(harvestNumberPrefab, damageNumber);
        }

        private void HarvestGold(Transform behind, Transform front, Transform fromLocation, int value)
        {
            Harvest(behind, front, gold, fromLocation, value);
        }

        private void HarvestSupply(Transform behind, Transform front, Transform fromLocation, int value)
        {
            Harvest(behind, front, supply, fromLocation, value);
        }

        private void HarvestGems(Transform behind, Transform front, Transform fromLocation, int value)
        {
            Harvest(behind, front, gems, fromLocation, value);
        }

        /// <summary>
        /// Example: if the curve gives 2.7 for the value, spawns is 2. The building effect and
        /// sound appear only when spawns is at least 1, but the front-layer HarvestEffect is always
        /// created, even with 0 spawns.
        /// </summary>
        private void Harvest(Transform behind, Transform front, HarvestResource resource, Transform fromLocation, int value)
        {
            int spawns = Mathf.FloorToInt(spawnMultiplier.Evaluate(value));

            if (spawns > 0)
            {
                // The world position of the source is converted into each parent's local space,
                // because the pool places objects by local position under the given parent.
                Vector3 localPositionInBehind = behind.InverseTransformPoint(fromLocation.position);
                PoolAfterSeconds pool = PoolService.Get<PoolAfterSeconds>(resource.BuildingEffectPrefab, behind, localPositionInBehind);
                // The prefab is stored on the pooled object so that it can later return itself to
                // the matching pool.
                pool.Prefab = resource.BuildingEffectPrefab;
                resource.PlaySpawnSound();
            }

            Vector3 localPositionInFront = front.InverseTransformPoint(fromLocation.position);
            HarvestEffect harvestEffect = PoolService.Get<HarvestEffect>(resource.Prefab, front, localPositionInFront);
            harvestEffect.Village = true;
            harvestEffect.HarvestResource = resource;
            // Village and HarvestResource must be set before Initialize, because the effect reads
            // its resource from here when it later ends.
            harvestEffect.Initialize(spawns);
        }

        /// <summary>
        /// Takes the resource from the finished effect and starts its icon effect at that
        /// resource's UI icon, under uiContent.
        /// </summary>
        public void EndEffect(HarvestEffect harvestEffect)
        {
            HarvestIconEffect iconEffect = PoolService.Get<HarvestIconEffect>(harvestEffect.HarvestResource.IconEffectPrefab, uiContent, harvestEffect.HarvestResource.Icon.position);
            iconEffect.Village = true;
            // The world position is set again after the pooled get, and only then is the effect
            // activated.
            iconEffect.Transform.position = harvestEffect.HarvestResource.Icon.position;
            iconEffect.IsActivated = true;
        }

        /// <summary>
        /// Returns the icon effect to the pool of its own Prefab.
        /// </summary>
        public void EndEffect(HarvestIconEffect harvestEffect)
        {
            PoolService.Put(harvestEffect.Prefab, harvestEffect.GameObject);
        }
    }
}
