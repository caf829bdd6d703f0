/*
 * Floating health bar for a Unit: each frame it follows the unit's health bar point and sets the
 * health, shield and trailing background fills. The bar is shown only while health bars are
 * enabled and the unit is either damaged but alive or shielded.
 */
using JetBrains.Annotations;
using UnityEngine;
using UnityEngine.UI;

public class Healthbar : BehaviourExt
{
    private Unit unit;

    [NotNull]
    [UsedImplicitly]
    [SerializeField] private GameObject content;

    [NotNull]
    [UsedImplicitly]
    [SerializeField] private Image healthBackground;

    [NotNull]
    [UsedImplicitly]
    [SerializeField] private Image health;

    [NotNull]
    [UsedImplicitly]
    [SerializeField] private Image shield;

    [UsedImplicitly]
    [SerializeField] private Color friendlyColor;

    [UsedImplicitly]
    [SerializeField] private Color enemyColor;

    [UsedImplicitly]
    [SerializeField] private AnimationCurve backgroundTween; 

    /// <summary>
    /// Assigning a unit colors the bar by side and resets all fills and trackers to full before the
    /// first update.
    /// </summary>
    [CanBeNull]
    public Unit Unit
    {
        private get { return unit; }
        set
        {
            unit = value;
            if (Unit == null)
            {
                return;
            }

            health.color = Unit.Side == TrollsModel.Rules.UnitSide.Trolls ? friendlyColor : enemyColor;

            this.oldHealth = 1.0f;
            this.startHealth = 1.0f;
            
            health.fillAmount = 1;
            healthBackground.fillAmount = 1;

            UpdateHealthbar();
        }
    }

    [UsedImplicitly]
    private void Update()
    {
        if (Unit == null)
        {
            return;
        }

        UpdateHealthbar();

    }

    private float startTime;
    private float oldHealth = 1.0f;
    private float startHealth = 1.0f;

    void UpdateHealthbar()
    {
        var shield = Unit.Buffs.Shield;
        var newHP = Unit.HitPoints;
        var maxHP = Unit.MaxHitPoints;

        bool enable = LocalSettings.Instance.Healthbars && (newHP > 0 && newHP < maxHP || shield > 0);

        content.SetActive(enable);

        if (!enable) return;

        Transform.position = Unit.HealthbarPoint.position;

        // The shield extends the scale: with 100 max HP, 60 HP and 20 shield, the total is 120,
        // the health fill is 0.5 and the shield fill is 80/120, about 0.67.
        float total = maxHP + shield;

        float newValue = newHP / total;
        float fill = (newHP + shield) / total;

        this.shield.fillAmount = fill;

        // On a change, the background restarts its tween from wherever it currently is. It then
        // trails toward the new value along backgroundTween, timed in seconds since the change.
        if ((Mathf.Abs(newValue - oldHealth) > Mathf.Epsilon))
        {
            health.fillAmount = newValue;
            oldHealth = newValue;
            startHealth = healthBackground.fillAmount;
            startTime = Time.time;
        }

        healthBackground.fillAmount = Mathf.Lerp(startHealth, newValue, backgroundTween.Evaluate(Time.time - startTime));
    }
}
