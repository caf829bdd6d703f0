/*
 * Resets game progress through DebugLibrary.Reset when its OnClick handler runs.
 */
using Brimedor;
using Brimedor.Debug;
using UnityEngine;

public class ResetProgress : MonoBehaviour
{
    public void OnClick()
    {
        DebugLibrary.Reset();
    }
}
