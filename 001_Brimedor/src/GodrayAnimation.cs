/*
 * Pulses the _TintColor alpha of the target renderers. The alpha ramps from 0 up to a random peak
 * over a random interval, falls back over the same interval, and repeats. Start picks the interval
 * and the peak once from their ranges, so each instance keeps its own rhythm.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;


public class GodRayAnimation : PausableBehaviour
{
    private const string TintColor = "_TintColor";
    [RequiredField]
    [SerializeField]
    private List<Renderer> targetRenders;
    [SerializeField]
    private Vector2 intervalRange = new Vector2(3f, 6f);
    [SerializeField]
    private Vector2 maxAlphaRange = new Vector2(0.2f, 0.35f);
    [SerializeField]
    private Color tintColor = default(Color);

    private Color initColor;
    private float interval;
    private float targetAlpha;
    private float time;
    private bool fadingOut;
    private Color color;

    /// <summary>
    /// Unity calls Reset in the editor when the component is added or reset, filling in defaults
    /// from the child renderers.
    /// </summary>
    public void Reset()
    {
        targetRenders = GetComponentsInChildren<Renderer>().ToList();
        intervalRange = new Vector2(3f, 6f);
        maxAlphaRange = new Vector2(0.2f, 0.35f);
    }

    public void SetColor(Color color)
    {
        for (int i = 0; i < targetRenders.Count; i++)
        {
            Renderer target = targetRenders[i];
            target.material.SetColor(TintColor, color);
        }
    }

    public void Start()
    {
        initColor = tintColor;
        initColor.a = 0f;
        SetColor(initColor);
        interval = Random.Range(intervalRange.x, intervalRange.y);
        targetAlpha = Random.Range(maxAlphaRange.x, maxAlphaRange.y);
        time = 0;
    }

    private void FadeIn()
    {
        color = initColor;
        color.a = Mathf.Lerp(0, targetAlpha, time / interval);
        SetColor(color);
    }

    private void FadeOut()
    {
        color = initColor;
        color.a = Mathf.Lerp(targetAlpha, 0, time / interval);
        SetColor(color);
    }

    protected override void PausableUpdate()
    {
        if (fadingOut)
        {
            FadeOut();
        }
        else
        {
            FadeIn();
        }
        time += Time.deltaTime;
        // At the end of each interval the clock restarts and the direction flips: with interval 4
        // and peak 0.3, the alpha reaches 0.3 at 4 seconds and 0 again at 8.
        if (time > interval)
        {
            time = 0;
            fadingOut = !fadingOut;
        }
    }
}
