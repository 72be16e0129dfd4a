using UnityEngine;

public class Boss6P2_LeaveDoorController : MonoBehaviour
{
}
