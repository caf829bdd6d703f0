using System.Collections;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Fades a black cover over the screen (HideGame) and away again (ShowGame). Yield on the returned
/// coroutine to wait for the fade; a new fade replaces one still running.
/// </summary>
public class FadeToBlack : Singleton<FadeToBlack>
{
    [SerializeField]
    private Image cover;

    [SerializeField]
    private float duration = 0.3f;

    private float alpha;
    private Coroutine fade;

    public Coroutine ShowGame()
    {
        return FadeTo(0f);
    }

    public Coroutine HideGame()
    {
        return FadeTo(1f);
    }

    private Coroutine FadeTo(float target)
    {
        if (fade != null)
        {
            StopCoroutine(fade);
        }

        fade = StartCoroutine(Fade(target));
        return fade;
    }

    private IEnumerator Fade(float target)
    {
        float start = alpha;
        for (float time = 0f; time < duration; time += Time.unscaledDeltaTime)
        {
            SetAlpha(Mathf.Lerp(start, target, time / duration));
            yield return null;
        }

        SetAlpha(target);
        fade = null;
    }

    private void SetAlpha(float value)
    {
        alpha = value;
        if (cover != null)
        {
            var color = cover.color;
            color.a = value;
            cover.color = color;
            cover.enabled = value > 0f;
        }
    }
}
