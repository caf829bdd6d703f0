using UnityEngine;

/// <summary>
/// Base of the descriptor assets that configure abilities, entities and dialogues.
/// </summary>
public abstract class Desc : ScriptableObject
{
}
