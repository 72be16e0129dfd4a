using UnityEngine;

public class Boss6P2_2ModeMusic : MonoBehaviour
{
}
