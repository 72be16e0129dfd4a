using UnityEngine;

public class Boss6 : MonoBehaviour
{
    public int HP;
    public bool isON;
    public GameObject bossZoneMonsters;
}
