/*
 * Moves the camera transform for three effects: an eased pan driven frame by frame from
 * PausableUpdate, a random shake run as a pausable coroutine, and a focus coroutine that eases
 * toward a point. PanTo stores start, target and timing in fields that PausableUpdate reads until
 * the pan finishes. Shake and FocusOn write the position directly from their own coroutines.
 */
using System.Collections;

using JetBrains.Annotations;

using UnityEngine;

#pragma warning disable 414, 612, 618
public class CameraEffect : PausableSingleton<CameraEffect>
{
    [SerializeField] Transform camTransform;

    // shake cam
    [SerializeField] float cameraShakeRadius = 0.15f;
    [SerializeField] float cameraShakeFrequency = 0.05f;

    Vector3 fromPos;
    Vector3 toPos;
    float startTime;
    float duration;

    bool isEffectActive;

    /// <summary>
    /// Cubic ease 3x² − 2x³ over 0 to 1: 0.25 gives 0.15625, 0.5 gives 0.5 and 1 gives 1.
    /// </summary>
    float smoothStep(float x)
    {
        return x * x * (3 - 2 * x);
    }


    protected override void PausableUpdate()
    {
        if (isEffectActive)
        {
            // Fraction of the pan elapsed, based on Time.time since PanTo; at 1 or more the pan
            // ends.
            float elapsedPercent = duration > 0 ? (Time.time - startTime) / duration : 1.0f;

            if (elapsedPercent < 1)
            {
                float smootedPercent = smoothStep(elapsedPercent);
                Vector3 cur_pos = Vector3.Lerp(fromPos, toPos, smootedPercent);
                camTransform.position = cur_pos;
            }
            else
            {
                // Snaps exactly to the target on the last frame, so IsShowPlayArea matches
                // Layout.DefaultPosition after ShowPlayArea.
                camTransform.position = toPos;
                isEffectActive = false;
            }
        }
    }

    public void ShowPlayArea(float duration)
    {
        PanTo(
              Layout.DefaultPosition,
              duration
        );
    }

    public bool IsShowPlayArea { get { return camTransform.position == Layout.DefaultPosition; } }

    public void PanTo(Vector3 destination, float dur)
    {
        // A duration of zero or less jumps straight to the destination.
        if (dur > 0)
        {
            fromPos = camTransform.position;
            toPos = destination;

            startTime = Time.time;
            duration = dur;
            isEffectActive = true;
        }
        else
        {
            camTransform.position = destination;
        }
    }

    public void Shake(float shakeDuration)
    {
        StartPausableCoroutine(DoShake(shakeDuration));
    }
    /// <summary>
    /// Each step offsets x and y from Layout.DefaultPosition by a random point within
    /// cameraShakeRadius and counts cameraShakeFrequency toward the duration. That gives roughly
    /// shakeDuration / cameraShakeFrequency steps, about six for 0.3 seconds at 0.05. The camera is
    /// put back at the default position at the end.
    /// </summary>
    IEnumerator DoShake(float shakeDuration)
    {
        Vector2 initPosition = Layout.DefaultPosition;
        float time = 0;
        while (time < shakeDuration)
        {
            camTransform.SetXY(initPosition + UnityEngine.Random.insideUnitCircle * cameraShakeRadius);
            time += cameraShakeFrequency;
            yield return WaitForSeconds(cameraShakeFrequency);
        }

        camTransform.SetXY(initPosition);
    }

    /// <summary>
    /// Eases toward a point one unit right of position, keeping z. The locals shadow the pan
    /// fields, so PanTo's state is left alone. A focusDuration of zero skips the loop and leaves
    /// the camera where it was.
    /// </summary>
    public IEnumerator FocusOn(Vector2 position, float focusDuration)
    {
        var fromPos = camTransform.position;
        var toPos = (Vector2)position + Vector2.right;

        float time = 0;
        while (time < focusDuration)
        {
            float t = time / focusDuration;
            camTransform.position = new Vector3(
                Mathf.SmoothStep(fromPos.x, toPos.x, t),
                Mathf.SmoothStep(fromPos.y, toPos.y, t),
                fromPos.z
                );
            time += Time.deltaTime;
            yield return null;
        }
    }


    public IEnumerator FocusOn(GameObject reasonObject, float focusDuration)
    {
        if (reasonObject == null)
        {
            Log.WarnNullRef("Effects", "reasonObject", this);
            yield return null;
        }
        else
        {
            Transform reasonTransform = reasonObject.transform;
            // Takes x from the object and y from the main camera, so the focus moves only
            // horizontally.
            Vector2 focusPosition = new Vector2(reasonTransform.position.x, Camera.main.transform.position.y);

            yield return FocusOn(focusPosition, focusDuration);
        }

    }
}
