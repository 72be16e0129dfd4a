using UnityEngine;

public class Boss5DoorController : MonoBehaviour
{
    public bool isON;
}
