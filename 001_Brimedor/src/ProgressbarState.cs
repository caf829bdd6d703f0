using System;
using UnityEngine;

/// <summary>
/// One state of the battle's progress bar. Its content object shows the state; PausableUpdate runs
/// every unpaused frame.
/// </summary>
[Serializable]
public abstract class ProgressbarState : PausableCoroutineBehaviour
{
    [SerializeField]
    private GameObject content;

    protected bool IsContentActive
    {
        get { return content != null && content.activeInHierarchy; }
    }

    public virtual void Start()
    {
        UpdateLayout();
    }

    public void Update()
    {
        if (!IsPaused)
        {
            PausableUpdate();
        }
    }

    public virtual void PausableUpdate()
    {
    }

    protected abstract void UpdateLayout();
}
