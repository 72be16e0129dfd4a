using UnityEngine;

public class WeaponLCreatorForMiniBossZone : MonoBehaviour
{
    public bool isON;
}
