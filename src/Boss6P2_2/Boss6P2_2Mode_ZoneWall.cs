using UnityEngine;

public class Boss6P2_2Mode_ZoneWall : MonoBehaviour
{
}
