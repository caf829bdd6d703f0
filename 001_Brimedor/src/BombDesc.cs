/*
 * Entity description with an epicenter offset and three damage tiers, whose prefabs live under
 * "Projectiles".
 */
using UnityEngine;

public class BombDesc : EntityDesc
{
    public int EpicenterOffset;
    public int EpicentreDamage;
    public int NearDamage;
    public int FarDamage;

    public override string PrefabDir
    {
        get { return "Projectiles"; }
    }
}
