using UnityEngine;

// The stage-6 mini-boss-1 zone's weapon dispenser: a WeaponSCreator holding the L weapons, switched on by s6_MiniBoss1_Line.
public class WeaponLCreatorForMiniBossZone : WeaponSCreator
{
}
