/*
 * Holds an IEnumerator; Update advances it one step per call and calls Stop once MoveNext returns
 * false.
 */
using System.Collections;
using UnityEngine;

public class EditorIterator
{
    readonly IEnumerator routine;
    EditorIterator(IEnumerator _routine) { routine = _routine; }
    [System.Diagnostics.Conditional("UNITY_EDITOR")]
    public static void Start(IEnumerator _routine) { }
    void Start() { }
    public void Stop() { }
    void Update() { if (routine.MoveNext()) { } else { Stop(); } }
}
