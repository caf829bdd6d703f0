using UnityEngine;

/// <summary>
/// Describes an entity placed in a battle: the prefab it is made from and the folder that holds it.
/// </summary>
public class EntityDesc : Desc
{
    public GameObject Prefab;

    public virtual string PrefabDir
    {
        get { return "Entities"; }
    }
}
