using System;

/// <summary>
/// An amount with the value shown to the player beside it. The shown (apparent) value follows the
/// real one, or moves on its own when an effect delivers the amount later; ApparentChanged tells
/// the new apparent value and whether to show it at once; ValueChanged tells a new real value.
/// </summary>
public class Resource
{
    public int Value { get; private set; }

    public int Apparent { get; private set; }

    public event Action<int, bool> ApparentChanged;

    public event Action<int> ValueChanged;

    public void UpdateValueAndApparent(int value, bool immediate)
    {
        Value = value;
        if (ValueChanged != null)
        {
            ValueChanged(value);
        }
        SetApparent(value, immediate);
    }

    public void UpdateValueAndApparentDelta(int delta, bool immediate = false)
    {
        UpdateValueAndApparent(Value + delta, immediate);
    }

    public void UpdateValueAndApparentImmediate(int value)
    {
        UpdateValueAndApparent(value, true);
    }

    public void UpdateApparentValueDelta(int delta)
    {
        SetApparent(Apparent + delta, false);
    }

    private void SetApparent(int apparent, bool immediate)
    {
        Apparent = apparent;
        if (ApparentChanged != null)
        {
            ApparentChanged(apparent, immediate);
        }
    }
}
