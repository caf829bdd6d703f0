/*
 * Tints every assigned arrow renderer white for a valid target and red otherwise, skipping missing
 * renderers or materials.
 */
using UnityEngine;

public class Marker : MonoBehaviour
{
    public MeshRenderer[] arrows;

    public bool ValidTarget
    {
        set
        {
            for (int i = 0; i < arrows.Length; i++)
            {
                MeshRenderer arrow = arrows[i];
                if (arrow && arrow.material)
                {
                    arrow.material.color = value ? Color.white : Color.red;
                }
            }
        }
    }

    private void OnEnable()
    {
        // Reset on both enable and disable so a reused marker starts out white.
        ValidTarget = true;
    }

    private void OnDisable()
    {
        ValidTarget = true;
    }
}
