/*
 * Each frame, Update adds the frame time to the elapsed time and moves the label along a straight
 * line from the start position. UpdateLayout then rewrites the text and lowers the alpha in
 * proportion to elapsed time. Setting Color, Number or Position refreshes the label at once, so it
 * shows the new values before the next Update.
 */
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// A floating number: it rises from Position, drifts sideways by VelocityMultiplier and fades out
/// over FadeTime.
/// </summary>
public class AnimatedDigit : BehaviourExt
{
    [SerializeField]
    private Text label;

    [SerializeField]
    private Vector2 velocity = new Vector2(0.3f, 1f);

    [SerializeField]
    private float fadeTime = 1f;

    private Color color = Color.white;
    private int number;
    private Vector3 position;
    private float time;

    public int VelocityMultiplier { get; set; }

    public float FadeTime { get { return fadeTime; } }

    public Color Color
    {
        get { return color; }
        set
        {
            color = value;
            UpdateLayout();
        }
    }

    public int Number
    {
        get { return number; }
        set
        {
            number = value;
            UpdateLayout();
        }
    }

    /// <summary>
    /// Setting the position starts the number's flight again from there.
    /// </summary>
    public Vector3 Position
    {
        get { return position; }
        set
        {
            position = value;
            time = 0f;
            Transform.position = value;
            UpdateLayout();
        }
    }

    public void Update()
    {
        time += Time.deltaTime;
        // The sideways speed is scaled by VelocityMultiplier and the upward speed is not. With the
        // default velocity (0.3, 1), a multiplier of -1 and half a second elapsed, the offset is
        // (-0.15, 0.5, 0); a multiplier of 0 rises straight up.
        Transform.position = position + new Vector3(velocity.x * VelocityMultiplier, velocity.y, 0f) * time;
        UpdateLayout();
    }

    private void UpdateLayout()
    {
        // With no label assigned, the setters and Update still move the transform.
        if (label == null)
        {
            return;
        }

        label.text = number.ToString();
        var faded = color;
        // The fraction is clamped, so with fadeTime 1 the alpha is halved at 0.5 seconds and stays
        // 0 from 1 second on; nothing here hides or releases the object after that.
        faded.a = color.a * (1f - Mathf.Clamp01(time / fadeTime));
        label.color = faded;
    }
}
