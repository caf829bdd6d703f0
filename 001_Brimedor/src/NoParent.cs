/*
 * Keeps its object at the scene root: it survives scene loads when flagged and already at the
 * root, and it detaches itself with an error whenever it is moved under a parent.
 */
using UnityEngine;

public class NoParent : BehaviourExt
{
    public bool DontDestroy;

    public override void Awake()
    {
        base.Awake();

        if (DontDestroy && Transform.parent == null)
        {
            Object.DontDestroyOnLoad(this);
        }
    }

    public void Update()
    {
        if (Transform.hasChanged && Transform.parent != null)
        {
            Log.Error("Game", ErrorCode.Arguments, this + " needs to be at the root", this);
            Transform.parent = null;
        }
    }
}
