using UnityEngine;

// The form-2 boss zone's wall; s6_MiniBoss2_Line holds two (zoneWallFunctionL/R) and uses neither.
public class Boss6P2_2Mode_ZoneWall : MonoBehaviour
{
}
