using System;
using UnityEngine;

/// <summary>
/// A prefab and how many of its instances the pool service makes ahead of use.
/// </summary>
[Serializable]
public class PoolCount
{
    public GameObject Prefab;
    public int Count;
}
