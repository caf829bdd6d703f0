/*
 * A float value label whose default format shows two decimals and which can also be set as a 0 to
 * 1 fraction.
 */
using Brimedor.UI;
using System;
using UnityEngine;

[Serializable]
public class FloatLabel : ValueLabel<float>
{
    public void Start()
    {
        UpdateLayout();
    }

    public float PercentValue
    {
        get
        {
            return Value / 100f;
        }
        set
        {
            // Clamps first, so 1.5 stores 100 and 0.25 stores 25; the getter divides by 100 again.
            Value = Mathf.Clamp01(value) * 100f;
        }
    }

    protected override bool IsEqual(float thisValue, float thatValue)
    {
        return Math.Abs(thatValue - thisValue) < Mathf.Epsilon;
    }

    public override void Reset()
    {
        base.Reset();
        // N2 shows two decimals with group separators, so 1234.5 is shown as 1,234.50 under an
        // English culture.
        this.Format = "{0:N2}";
    }
}
