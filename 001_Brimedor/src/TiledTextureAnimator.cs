/*
 * Animates a sprite sheet by moving the main texture offset of this renderer's own material from
 * tile to tile at FrameRate frames per second. Play starts the pausable Animate coroutine, which
 * runs while playing is true and supports looping and ping-pong. When it finishes it resets the
 * offset, sets renderer visibility from HideOnStop and can destroy the root object.
 */
using System.Collections;
using UnityEngine;

public class TiledTextureAnimator : PausableCoroutineBehaviour
{
    public int TileX;
    public int TileY;

    public int FrameCount;
    public float FrameRate = 10f;

    public bool Loop = true;
    public bool PingPong = false;

    public bool HideOnStop = false;

    public bool PlayOnAwake = true;
    public bool PlayOnEnable = false;

    public bool ManageRenderer = true;

    public bool AutoDestroy = false;

    bool playing;

    [SerializeField]
    Renderer _renderer;
    Material _material;

    void OnEnable()
    {
        if (PlayOnEnable)
        {
            Play();
        }
    }

    void Start()
    {
        Init();

        // Sets the resting visibility before any playback; skipped when OnEnable drives playback.
        if (ManageRenderer && !PlayOnEnable)
        {
            _renderer.enabled = !HideOnStop;
        }

        if (PlayOnAwake)
        {
            Play();
        }
    }

    /// <summary>
    /// Lazy, so it works whichever of OnEnable or Start reaches it first. renderer.material gives
    /// this renderer its own material copy, which OnDestroy destroys.
    /// </summary>
    void Init()
    {
        if (_renderer == null)
        {
            _renderer = GetComponent<Renderer>();
        }
        if (_material == null)
        {
            _material = _renderer.material;
        }
    }

    void OnDestroy()
    {
        PoolService.Destroy(_material);
    }

    public void Play()
    {
        if (!playing)
        {
            StartPausableCoroutine(Animate());
        }
    }

    public void Stop()
    {
        playing = false;
    }

    IEnumerator Animate()
    {
        Init();

        playing = true;
        if(ManageRenderer)
        {
            _renderer.enabled = true;
        }
        float time = 0;
        float sign = 1;

        while (playing)
        {
            // Ping-pong turns back at the end onto the last frame. For example, 8 frames at 10 fps
            // reverse at 0.8 s with time reset to 0.7. With Loop, playback turns forward again at
            // frame 1 when time reaches 0.
            if (PingPong && time >= FrameCount / FrameRate)
            {
                time = (FrameCount - 1) / FrameRate;
                sign = -1;
            }

            if (PingPong && Loop && time <= 0)
            {
                time = 1 / FrameRate;
                sign = 1;
            }


            int index = (int)(time * FrameRate);

            // Without Loop, playback stops once the index passes the last frame, or drops below 0
            // on the way back.
            if (!Loop && (index >= FrameCount || index < 0))
            {
                break;
            }

            // FrameCount must be positive. In plain loop mode time keeps growing and the modulo
            // wraps it, e.g. index 12 of 8 frames shows frame 4.
            index = index % FrameCount;

            Vector2 size = new Vector2(1f / TileX, 1f / TileY);
            int uIndex = index % TileX;
            // Rows are counted from the top while texture V runs from the bottom. With 4 by 2
            // tiles, index 5 gives column 1 and row 0, so the offset is (0.25, 0).
            int vIndex = TileY - 1 - (index / TileX);

            var offset = new Vector2(uIndex * size.x, vIndex * size.y);
            _material.mainTextureOffset = offset;
            time += sign * Time.deltaTime;

            yield return null;
        }

        playing = false;
        if (ManageRenderer)
        {
            _renderer.enabled = !HideOnStop;
        }

        _material.mainTextureOffset = Vector2.zero;

        if (AutoDestroy)
        {
            PoolService.Destroy(this.Transform.root.gameObject);
        }
    }
}
