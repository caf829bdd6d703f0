/*
 * Maps the logic names used in ability rules to the Ability subclasses that implement them. The
 * table is filled once in the static constructor. Get looks up a name, and for a null name it logs
 * an error and returns null.
 */
using System;
using System.Collections.Generic;

public class AbilityLogicRegistry
{
    private static Dictionary<string, Type> abilities;

    static AbilityLogicRegistry()
    {
        // A new ability logic becomes reachable by name only after its name and type are added
        // here.
        abilities = new Dictionary<string, Type>
        {
            {"ActiveCast", typeof(ActiveCastAbility)},
            {"Appearance", typeof(AppearanceAbility)},
            {"Attack", typeof(AttackAbility)},
            {"Default", typeof(DefaultAbility)},
            {"DropUnit", typeof(DropUnitAbility)},
            {"HideBehind", typeof(HideBehindAbility)},
            {"Leap", typeof(LeapAbility)},
            {"MoveToPoint", typeof(MoveToPointAbility)},
            {"MoveAhead", typeof(MoveAheadAbility)},
            {"MoveKnockback", typeof(MoveKnockbackAbility)},
            {"MoveTeleportation", typeof(MoveTeleportationAbility)},
            {"OdinFreeze", typeof(OdinFreezeAbility)},
            {"OdinGungnir", typeof(OdinGungnirAbility)},
            {"OdinMuninFreeze", typeof(OdinMuninFreezeAbility)},
            {"OdinSendRaven", typeof(OdinSendRavenAbility)},
            {"OdinThrowSpear", typeof(OdinThrowSpearAbility)},
            {"PlayAnimation", typeof(PlayAnimationAbility)},
            {"SwapLane", typeof(SwapLaneAbility)},
            {"SpawnUnit", typeof(SpawnUnitAbility)}
        };
    }

    public static Type Get(string logic)
    {
        if (logic == null)
        {
            Log.ErrorNullRef("Ability", "logic");
            return null;
        }

        // Lookups are case-sensitive, because the dictionary uses the default string comparer.
        return abilities.TryGetValue(logic);
    }
}
