using UnityEngine;

// On the leaveDoor prefab that Boss6P2_2Mode clones: its BoxCollider2D (disabled) is enabled as a trigger by FinishMusic.
public class Boss6P2_LeaveDoorController : MonoBehaviour
{
}
