/*
 * Maps a slider and the static Inc and Dec calls onto a fixed table of Time.timeScale values; the
 * chosen index lives in a static field shared by every instance.
 */
using UnityEngine;
using UnityEngine.UI;

public class DebugTimeScale : MonoBehaviour
{
    [SerializeField]
    private Slider slider;

    [SerializeField]
    private Text text;

    /// <summary>
    /// Index 4 selects 1f, normal speed, and the index persists across enables and across
    /// instances.
    /// </summary>
    private static int stepIndex = 4;

    public static readonly float[] Steps = new[]
    {
        0.05f, 0.1f, 0.25f, 0.5f, 1f, 1.5f, 2f, 5f, 10f, 20f, 40f, 80f, 100
    };

    public void OnEnable()
    {
        slider.minValue = 0;
        // With 13 steps the slider runs over whole numbers from 0 to 12.
        slider.maxValue = Steps.Length - 1;
        slider.wholeNumbers = true;
        // Set before the listener is added, so restoring the saved index does not call
        // UpdateTimeScale.
        slider.value = stepIndex;

        slider.onValueChanged.AddListener(UpdateTimeScale);
    }

    private void UpdateTimeScale(float arg0)
    {
        stepIndex = (int)arg0;
        UpdateTimescale();
        if (text != null)
        {
            text.text = string.Format("{0}", Time.timeScale);
        }
    }

    public static void Inc()
    {
        // Clamps at index 12 (100x), and Dec clamps at index 0 (0.05x); neither updates the label
        // text.
        stepIndex = Mathf.Min(stepIndex + 1, Steps.Length - 1);
        UpdateTimescale();
    }

    public static void Dec()
    {
        stepIndex = Mathf.Max(stepIndex - 1, 0);
        UpdateTimescale();
    }

    private static void UpdateTimescale()
    {
        Time.timeScale = Steps[stepIndex];
    }
}
