/*
 * Abstract pausable base for scripted levels, holding a serialized name and view-once flag.
 */
using UnityEngine;

public abstract class ScriptedLevel : PausableBehaviour
{
    [SerializeField]
    string LevelName;

    [SerializeField]
    protected bool viewOnce = false;
}
