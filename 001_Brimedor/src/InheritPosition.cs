/*
 * Copies one transform's position onto another on every fixed update, also in the editor. It uses
 * world positions when isGlobal is set and local positions otherwise, and does nothing while
 * either reference is missing.
 */
using UnityEngine;

[ExecuteInEditMode]
public class InheritPosition : MonoBehaviour
{
    [SerializeField]
    private Transform child;
    
    [SerializeField]
    private Transform parent;

    [SerializeField]
    private bool isGlobal;

    public Transform Parent { set { parent = value; } get { return parent; } }
    public Transform Child { set { child = value; } get { return child; } }

    public void FixedUpdate()
    {
        if(Child != null && Parent != null)
        {
            if(isGlobal)
                Child.position = Parent.position;
            else
                Child.localPosition = Parent.localPosition;
        }
    }
}
