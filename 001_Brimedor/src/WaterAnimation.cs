/*
 * Sways an object along its own X axis on a sine wave around its start position, with Phase
 * offsetting instances from each other.
 */
using UnityEngine;

class WaterAnimation : MonoBehaviour
{
    public float Phase;
    public float OffsetScale = 1f;
    public float TimeScale = 1f;

    float time;
    Vector3 startPos;

    public void Start()
    {
        time = 0;
        this.startPos = transform.localPosition;
    }

    public void Update()
    {
        this.time += Time.deltaTime;

        // Resetting to the start each frame keeps the offset absolute rather than cumulative,
        // within plus or minus OffsetScale.
        transform.localPosition = startPos;
        var offset = Mathf.Sin(this.Phase + this.time * this.TimeScale);
        transform.Translate(offset * this.OffsetScale, 0, 0);
    }
}
