/*
 * Abstract description base whose Logic property names the ability type to run.
 */
using System;
using UnityEngine;

[Serializable]
public abstract class AbilityDesc : Desc
{
    public abstract Type Logic { get; }
}
