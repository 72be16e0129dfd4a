using UnityEngine;

public class s6_MiniBoss1 : MonoBehaviour
{
    public int HP;
    public bool isON;
    public bool crazyMode;
}
